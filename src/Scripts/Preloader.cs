using UnityEngine;

public class Preloader : MonoBehaviour {
	
	AsyncOperation loadpre;
	void Start ()
	{
		#if UNITY_WP8
		loadpre = Application.LoadLevelAsync("");
		#else
		loadpre = Application.LoadLevelAsync(string.Empty);
		#endif
	}
	
	// Update is called once per frame
	void Update () {

	}
}
