using UnityEngine;

[System.Serializable]
public class dieSound : MonoBehaviour {

	public AudioClip sound;
	
	/// <summary>
	/// Does nothing yet; the assigned sound is never played.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision) {
	
	}
	
	public virtual void Start() {
	
	}
	
	public virtual void Update () {
	
	}
}
