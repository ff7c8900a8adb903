using UnityEngine;

[System.Serializable]
public class dieSound : MonoBehaviour {

	public AudioClip sound;
	
	/// <summary>
	/// Plays the assigned sound through the die's AudioSource when the die hits something.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision) {
		audio.PlayOneShot(sound);
	}
	
	public virtual void Start() {
	
	}
	
	public virtual void Update () {
	
	}
}
