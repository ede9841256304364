/*
 * Shows this object for two seconds each time showTickMark is called, then hides it.
 */
using UnityEngine;
using System.Collections;

public class TickmarkScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void showTickMark()
	{
		// The object must be active first, because a coroutine cannot start on an inactive object.
		gameObject.SetActive(true);
		StartCoroutine("show");
	}

	IEnumerator show()
	{
		gameObject.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		gameObject.SetActive(false);
	}
}
