/*
 * Penalises a car that enters this zone, unless the zone is flagged as a correct-side or
 * wrong-side marker, in which case entry is ignored. A hit takes one point from currentDamage,
 * sets ignoredRule, raises GameConstants.signaldemage and may spend a revive. instantDeath then
 * drops damage to zero before the lose checks. There is no per-pass guard, so every new entry by a
 * Car-tagged collider costs damage again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UTurn : MonoBehaviour {
	
	public bool isCorrectSide;
	public bool isWrongSide;
	public bool isTrigger;
	public bool instantDeath;
	public string msg1;
	public string msg2;
	string[] texts = new string[]{"First_Damage_Friend_1","First_Damage_Friend_2"};

	// Use this for initialization
	void Start () {
		
		
		// With a GameManager present, msg1 is one of the two texts entries picked at random unless
		// the CompanionSelect flag is set.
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

	void OnTriggerEnter(Collider col)
	{
		if(GameConstants.ComboPurchased)
			return;
		// Either side flag turns the penalty off entirely; only a zone with both flags false
		// damages the car.
		if(isCorrectSide)
			return;
		if(isWrongSide)
			return;
		
		if(col.gameObject.tag == "Car")
		{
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
			
			// With revives enabled, a hit that takes damage from 1 to 0 also takes Revives from 2
			// to 1.
			if(GameManager.gameManager.currentDamage <1 && GameConstants.isReviveOn && GameConstants.Revives >0)
				GameConstants.Revives --;
			if(instantDeath)
			{
				GameManager.gameManager.currentDamage = 0;
			}
			UIManager.ui.UpdateDamage();
			// The game is lost when damage is gone and revives are off, or when revives are on but
			// none remain.
			if(GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			else if (GameConstants.Revives<=0 && GameConstants.isReviveOn && GameManager.gameManager.currentDamage <1)
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
		}
	}
}
