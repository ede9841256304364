/*
 * Stops this object's minimalMove while a Car-tagged collider is in its trigger and resumes it at
 * speed 5 one second after exit, flagging the pause in the static stopRotation.
 */
using UnityEngine;
using System.Collections;
namespace SWS{

public class AiBehave : MonoBehaviour {

	
	public static bool stopRotation =false;
	private minimalMove _move;
	public bool fixedRotation = false;

	void Start () 
	{
		_move = this.gameObject.GetComponent<minimalMove>(); 
		stopRotation = false;
	}

	void Update () 
	{
		if(fixedRotation)
		{
			transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0));
		}
	}
	
	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.tag == "Car")
		{
			// Cancels a pending resume, so a car that re-enters within the second keeps it
			// stopped.
			StopCoroutine("startcar");
			stopRotation = true;
			_move.ChangeSpeed(0f);
		}
	}
	
	void OnTriggerExit(Collider obj)
	{
		if(obj.gameObject.tag == "Car")
		{
			StartCoroutine("startcar");
		}
	}
	
	IEnumerator startcar()
	{
		yield return new WaitForSeconds(1f);
		stopRotation = false;
		_move.ChangeSpeed(5f);
		StopCoroutine("startcar");
	}
}
}
