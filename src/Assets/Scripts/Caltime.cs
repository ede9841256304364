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
		int T = maxTimeInSeconds;
		int d = maxTimeInSeconds-timeRemaining;
		int h = 3 - currentDamage;
		ideal_time = ( 1 - Mathf.Sqrt((float)d/(float)T ))/(1+0.35f*h);
		Debug.Log("ideal time:"+ideal_time);
	}

}
