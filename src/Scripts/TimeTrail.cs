/*
 * Runs car switching for the time-trial scene, build index 60; elsewhere it disables itself.
 * carchanging gives physics and control to one car, registers it with GameManager, resets the
 * timer and glides the camera pivot to it. Every other car is frozen, and the previous index is
 * hidden after two seconds.
 */
using UnityEngine;
using System.Collections;

public class TimeTrail : MonoBehaviour {
	public GameObject[] cars;
	public CarCameras cam;
	public int[] timers;
	public Tag tag;
	public float time=5f;
	private int timetoadd;
	private GameObject carobj;

	void Start () {
		if(Application.loadedLevel==60)
		{
			carchanging(0);	
		}
		else
			gameObject.GetComponent<TimeTrail>().enabled=false;
	}

	/// <summary>
	/// For example carchanging(2) activates car 2, freezes the rest and hides car 1 later; with i
	/// of 0 no car is hidden.
	/// </summary>
	public void carchanging(int i)
	{
		for (int j=0; j<cars.Length; j++) 
		{
			if(j==i)
			{
				timetoadd=0;
				cars[j].SetActive(true);
				cars[j].GetComponent<Rigidbody>().isKinematic=false;
				cars[j].GetComponent<VehicleControl>().enabled=true;
				
				GameManager.gameManager.chagecarfortimetrial(cars[j]);	
				
				GameManager.gameManager.timer=0f;
				int timeWithBonus=GameManager.gameManager.timeRemaining+timers[j];
				cam.startUpdatingCamera=true;
				StartCoroutine(tag.LerpToVehicle(cars [i].transform));
				
			}
			else
			{
				cars[j].GetComponent<Rigidbody>().isKinematic=true;
				cars[j].GetComponent<VehicleControl>().enabled=false;
				if(j==i-1)
				{
					// carobj is one field, so a pending hide acts on whichever car was stored
					// last.
					carobj=cars[j];
					StartCoroutine("carDisapear");
				}
			}
		}
	}
	IEnumerator carDisapear(){
		yield return new WaitForSeconds(2f);
		carobj.SetActive(false);
		StopCoroutine("carDisapear");
	}
	IEnumerator startupdatingin()
	{
		Debug.Log("in the coroutine");
		yield return new WaitForSeconds(time);
		cam.startUpdatingCamera=true;
		StopCoroutine("startupdatingin");
	}
}
