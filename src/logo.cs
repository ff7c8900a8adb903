/*
 * Holds the menu back for one second: Awake clears Menu.logoDone and starts a coroutine by name
 * that sets it after the delay and then destroys this object, which ends its pause and quit
 * analytics handling. Start opens a session and logs the start event.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class logo : MonoBehaviour {

	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	public virtual void Awake() {
		Menu.logoDone = false;
		StartCoroutine("LeaveScene");
	}

	public virtual IEnumerator LeaveScene() {
		yield return new WaitForSeconds(1);
		Menu.logoDone = true;
		Destroy(gameObject);
	}

	public virtual void OnApplicationQuit() {
		FlurryAgent.Instance.onEndSession();
	}
	
	public virtual void OnApplicationPause(bool pause)
	{
		if(pause == true)
			FlurryAgent.Instance.onEndSession(); 
		else 
			FlurryAgent.Instance.onStartSession(FLURRY_API);
	}

	public virtual void Start() {
		FlurryAgent.Instance.onStartSession(FLURRY_API);
		FlurryAgent.Instance.logEvent("Game Started");
	}

}
