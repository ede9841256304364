/*
 * Penalises a car that drives into this zone from the wrong way, applying one point of damage and
 * possibly ending the game. A component with isTrigger set does no damage itself. It only sets or
 * clears isTriggered on its parent's OneWay when a Car-tagged collider enters or leaves, and the
 * parent skips the penalty while that flag is set. Damage, revive counts and the lose state are
 * written straight into the shared GameManager and GameConstants statics.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneWay : MonoBehaviour {

	public bool isTriggered;
	public bool isTrigger;
	public bool instantGameOver;
	string[] texts = new string[]{"First_Damage_Friend_1","First_Damage_Friend_2"};

	public string msg1;
	public string msg2;
	
	// Use this for initialization
	void Start () {
		
		
		// With no GameManager both messages keep their Inspector values. Otherwise msg1 is one of
		// the two texts entries picked at random (Range(0, 2) yields 0 or 1), unless the
		// CompanionSelect flag is set.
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
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col)
	{
	
		if(col.gameObject.tag == "Car" && isTrigger)
		{
			// The parent must carry a OneWay. Entering from this side suppresses the parent's
			// penalty until this trigger's OnTriggerExit clears the flag again.
			transform.parent.GetComponent<OneWay>().isTriggered = true ;
		}
		// The arming step above still runs with ComboPurchased, but no penalty is applied.
		if(GameConstants.ComboPurchased)
			return;
		if(col.gameObject.tag == "Car" && !isTriggered && !isTrigger)
		{
			UIManager.ui.HideNotificationPanel();
			if(GameManager.gameManager == null)
				return;
			GameManager.gameManager.ignoredRule = true;
			GameManager.gameManager.currentDamage--;
			GameConstants.signaldemage++;
			GameManager.gameManager.isReviveOn = true;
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
			// Spends a revive when damage drops below 1 with revives enabled: currentDamage 1
			// becomes 0 and Revives 2 becomes 1. This runs before instantGameOver zeroes damage,
			// so an instant hit from a higher value spends none.
			if(GameManager.gameManager.currentDamage <1 && GameConstants.isReviveOn && GameConstants.Revives >0)
				GameConstants.Revives --;
			if(instantGameOver)
			{
				GameManager.gameManager.currentDamage = 0;
			}
			UIManager.ui.UpdateDamage();
			// The game is lost when damage is gone and revives are off, or when revives are on but
			// none remain. With revives left, play continues at zero damage.
			if(GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			else if (GameConstants.Revives<=0 && GameConstants.isReviveOn && GameManager.gameManager.currentDamage <1)
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
		}
		
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Car" && isTrigger)
		{
			transform.parent.GetComponent<OneWay>().isTriggered = false ;
		}
		if(col.gameObject.tag == "Car" && !isTrigger)
			isTriggered = false;
	}
}
