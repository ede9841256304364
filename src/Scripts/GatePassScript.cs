/*
 * Animates a barrier object when a Car-tagged collider enters this trigger. With autoOpen,
 * entering plays the exit or entry lift clip chosen by isEntryStopper, and leaving returns it to
 * the matching idle clip. Without autoOpen, entering always plays the exit clip and destroys this
 * trigger's game object, so it acts only once.
 */
using UnityEngine;

public class GatePassScript : MonoBehaviour {

	public GameObject exitpass;
	public bool autoOpen;
	public bool isEntryStopper;
	// Use this for initialization
	void Start () {
		if(!isEntryStopper)
		exitpass.GetComponent<Animator>().Play("idel");
		else
		exitpass.GetComponent<Animator>().Play("idel2");
	}
	
	void OnTriggerEnter(Collider obj){
		if(autoOpen){
			if(obj.gameObject.tag=="Car"){
				if(!isEntryStopper)
					exitpass.GetComponent<Animator>().Play("Exit_Stoper_Animation");
				else
					exitpass.GetComponent<Animator>().Play("Entry_Stoper_Animation");
			}
		}
		else{
			if(obj.gameObject.tag=="Car"){
				exitpass.GetComponent<Animator>().Play("Exit_Stoper_Animation");
					Destroy(this.gameObject); 
			}
		}
	}
	
	void OnTriggerExit(Collider obj){
		if(autoOpen){
			if(obj.gameObject.tag=="Car"){
				if(!isEntryStopper)
				exitpass.GetComponent<Animator>().Play("idel");
				else
				exitpass.GetComponent<Animator>().Play("idel2");
			}
		}
	}
	
}
