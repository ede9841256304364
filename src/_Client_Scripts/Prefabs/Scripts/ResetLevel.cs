using UnityEngine;

public class ResetLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Reloads the current scene by index, which discards all runtime state in it.
	/// </summary>
	public void Reset ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
