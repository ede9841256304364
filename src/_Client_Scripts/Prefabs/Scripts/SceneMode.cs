using UnityEngine;

/// <summary>
/// This component has no fields, and its Update body is empty.
/// </summary>
public class SceneMode : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
}
