using UnityEngine;

// The persistent holder of the background music a level picks from.
public class AudioManager : MonoBehaviour {

	public static AudioManager aud;
	public AudioClip[] BGAudio;

	void Awake () {
		if (aud == null) {
			DontDestroyOnLoad (gameObject);
			aud = this;
		} else if (aud != this) {
			Destroy (gameObject);
		}
	}
}
