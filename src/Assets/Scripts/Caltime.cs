/*
 * Logs a score at start from best time and damage: with maxTimeInSeconds 100, besttime 25 and
 * currentDamage 3, it logs (1-√0.25)/1 = 0.5.
 */
using UnityEngine;

public class Caltime : MonoBehaviour {
	
	public int maxTimeInSeconds;    
	
	private int timeRemaining;
	
	public int currentDamage;

	public int besttime;
	
	void Start () 
	{
		timeRemaining = maxTimeInSeconds-besttime;
		float ideal_time = 0;
		int maxTime = maxTimeInSeconds;
		int elapsedTime = maxTimeInSeconds-timeRemaining;
		int damageTaken = 3 - currentDamage;
		ideal_time = ( 1 - Mathf.Sqrt((float)elapsedTime/(float)maxTime ))/(1+0.35f*damageTaken);
		Debug.Log("ideal time:"+ideal_time);
	}

}
