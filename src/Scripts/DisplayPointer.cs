/*
 * Turns this object to face a given target every frame and shows the arrows for five seconds after
 * each EnablePointer call.
 */
using UnityEngine;
using System.Collections;

public class DisplayPointer : MonoBehaviour {
	public GameObject pointingArrows;
	private Transform target;
	private bool lookat = false;

	// Use this for initialization
	void Start () {
		pointingArrows.SetActive( false);
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null && lookat)
		{
			transform.LookAt( target.transform.position);
		}
	}

	public void EnablePointer( Transform obj)
	{
		pointingArrows.SetActive( true);
		target = obj;
		// Stopping any running timer first means a repeat call restarts the five seconds instead
		// of an older timer hiding the arrows early.
		StopCoroutine( "directToward");
		StartCoroutine( "directToward");

	}

	IEnumerator directToward()
	{
		lookat = true;
		yield return new WaitForSeconds( 5);
		lookat = false;

		pointingArrows.SetActive( false);
	}
}
