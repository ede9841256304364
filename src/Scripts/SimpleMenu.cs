using UnityEngine;

public class GOTO : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void home(){
		// Loads by build index 1, so the scene order in build settings decides the destination.
		Application.LoadLevel(1);
	}

}
