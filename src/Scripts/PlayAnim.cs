/*
 * Plays a rotation clip on start; isCheckpoint takes precedence over isParkticket, and with
 * neither set nothing plays.
 */
using UnityEngine;

public class PlayAnim : MonoBehaviour {

	public bool isCheckpoint;
	public bool isParkticket;
	// Use this for initialization
	void Start () {
		if(isCheckpoint)
		gameObject.GetComponent<Animator>().Play("CheckPoint_Rotation");
		else if(isParkticket)
		gameObject.GetComponent<Animator>().Play("GatePass_Rotation");
	}
	
}
