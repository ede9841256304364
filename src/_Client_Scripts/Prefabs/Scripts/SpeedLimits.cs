/*
 * Applies one point of damage when the player's car stays inside this zone faster than speedLimit,
 * at most once per pass. OnTriggerStay checks speed on every physics step and sets damageReceived
 * after a hit. OnTriggerExit clears it, so leaving and re-entering allows another hit. The combo
 * purchase is read only once in Start, so buying it mid-level does not switch off a zone that has
 * already started.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedLimits : MonoBehaviour {
	

	/// <summary>
	/// Speed is compared with a strict greater-than, so driving exactly at the limit, such as 50 in
	/// a 50 zone, costs nothing.
	/// </summary>
	public int speedLimit = 50;
	public string msg1;
	public string msg2;
	bool damageReceived;
	bool noDamagepurchased;
	string[] texts = new string[]{"First_Damage_Friend_1","First_Damage_Friend_2"};

	// Use this for initialization
	void Start () {
	 noDamagepurchased = GameConstants.ComboPurchased;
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

	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag == "Car")
		{
			if(noDamagepurchased)
				return;
			// The collider's grandparent must carry a VehicleControl, because its speed is read on
			// every physics step while inside.
			if(col.transform.parent.parent.GetComponent<VehicleControl>().speed > speedLimit &&  !damageReceived)
			{
				if(GameManager.gameManager == null)
					return;
				UIManager.ui.HideNotificationPanel();
				GameManager.gameManager.isReviveOn = true;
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
				// becomes 0 and Revives 3 becomes 2.
				if(GameManager.gameManager.currentDamage <1 && GameConstants.isReviveOn && GameConstants.Revives >0)
					GameConstants.Revives --;
				// The flag is set before the lose checks, so later OnTriggerStay calls in the same
				// pass skip the penalty even when the game goes on.
				damageReceived = true;
				UIManager.ui.UpdateDamage();
				if(GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn)
				{
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					print("death from here");
				}
				else if (GameConstants.Revives<=0 && GameConstants.isReviveOn && GameManager.gameManager.currentDamage <1)
				{
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					print("death from there");
				}
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.tag == "Car")
		{
			damageReceived = false;
		}
	}
}
