/*
 * Pairs a detection zone with a stopper zone to penalise a car that passes a stop or yield sign
 * without slowing down. In Start, the non-stopper takes its first child as myChild, the stopper.
 * While the car is inside, it sets carStopped and deactivates that child once the speed falls to
 * the threshold. If the car reaches an active stopper whose carStopped is false, one point of
 * damage is applied and carStopped is set, so the penalty fires once per pass. Leaving the
 * detection zone reactivates the child and clears its flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopSign1 : MonoBehaviour {

	public bool carStopped;
	public VehicleControl playerCar;
	public bool isStopper;
	public bool disableAfterStop;
	public string msg1;
	public string msg2;
	public bool instantGameOver;
	public bool isYieldStopSign;
	public Transform myChild;
	string[] texts = new string[]{"First_Damage_Friend_1","First_Damage_Friend_2"};

	// Use this for initialization
	void Start () {

		if(GameManager.gameManager!=null)
			if(GameManager.gameManager.CompanionSelect.justin)
		{
		
			msg1 = "First_hit_On_Not_following_the_roadsign";
			msg2 = "Last_Hit_On_Not_following_the_roadsign";
		}
			else
		{
			         msg1 = texts[UnityEngine.Random.Range(0,texts.Length)];
			msg2 = "Last_Hit_On_Not_following_the_roadsign";
		}
		// A non-stopper needs at least one child, and OnTriggerExit also needs that child to carry
		// a StopSign1. Stoppers keep whatever myChild the Inspector gave them.
		if(!isStopper)
		myChild = transform.GetChild(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
		// With ComboPurchased neither the car capture nor the stopper penalty runs.
		if(GameConstants.ComboPurchased)
			return;
		if(col.gameObject.tag == "Car" && !isStopper )
		{
			playerCar = col.transform.parent.parent.GetComponent<VehicleControl>();
		}
		if(isStopper && col.gameObject.tag == "Car" )
		{

			// A car that halts in the detection zone deactivates this stopper, so it normally
			// never gets here. This flag stops a second hit during the same pass.
			if(carStopped)
				return;
			if(GameManager.gameManager == null)
				return;
			UIManager.ui.HideNotificationPanel();
			GameManager.gameManager.currentDamage--;
			GameManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GameManager.gameManager.notificationTime = 5;
			
			if(GameManager.gameManager.currentDamage!=6&&GameManager.gameManager.maxDamage==8)
			{
			}
			if(GameManager.gameManager.currentDamage == 4)
			{
			}
			else if(GameManager.gameManager.currentDamage==2)
			{
			}
			
			// Spends a revive when damage falls below 1 with revives enabled: currentDamage 1
			// becomes 0 and Revives 2 becomes 1.
			if(GameManager.gameManager.currentDamage <1 && GameConstants.isReviveOn && GameConstants.Revives >0)
				GameConstants.Revives --;
			// instantGameOver sets GAMELOSE directly, whatever revives remain, before the damage
			// display is refreshed.
			if(instantGameOver)
			{
				
				GameManager.gameManager.currentDamage = 0;
				GameManager.gameManager.isReviveOn = true;

				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			}
			UIManager.ui.UpdateDamage();
			if(GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			else if (GameConstants.Revives<=0 && GameConstants.isReviveOn && GameManager.gameManager.currentDamage <1)
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			
			// Blocks repeat hits until the parent detection zone's OnTriggerExit clears this flag.
			carStopped = true;
			// disableAfterStop hides the stopper after its first penalty, and the parent zone
			// reactivates it when the car leaves.
			if(disableAfterStop)
				this.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag == "Car" && !isStopper && playerCar!=null)
		{
			if(isYieldStopSign)
			{
				if(playerCar.speed<=20)
				{
					carStopped = true;
					if(myChild != null)
						myChild.gameObject.SetActive(false);
				}
			}
			else
			{
				if(playerCar.speed<=1)
				{
					carStopped = true;
					if(myChild != null)
						myChild.gameObject.SetActive(false);
				}
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Car" && !isStopper)
		{
			playerCar = null;
			carStopped = false;
			if(myChild != null)
			{
				myChild.gameObject.SetActive(true);			
				myChild.gameObject.GetComponent<StopSign1>().carStopped = false;
			}
		}
	}
	
}
