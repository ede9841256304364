/*
 * Reacts to a Car entering this trigger in one of two ways. Without signalDodge, the first entry
 * hides the related objects and sets the notification time to five. With signalDodge, each entry
 * costs a damage point, counts a signal offence and sets the game lost at zero damage when revive
 * is off; owning the combo purchase skips all of this.
 */
using UnityEngine;

public class RestrictedArea : MonoBehaviour {

	public string msg;
	public GameObject[] relatedObj;
	public bool msgDisplayed=false;
	public bool signalDodge=false;
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag=="Car")
		{
		}
	}

	void OnTriggerEnter(Collider obj)
	{
		if(!signalDodge)
		{
			if(obj.tag=="Car" && !msgDisplayed)
			{
				msgDisplayed=true;
				for (int i = 0; i < relatedObj.Length; i++) {
					relatedObj[i].SetActive(false);
				} 
				UIManager.ui.HideNotificationPanel ();
				GameManager.gameManager.notificationTime=5;
			}
		}
		else
		{
			// This branch has no once-only flag, so every separate entry by a Car costs another
			// point.
			if(obj.tag=="Car" )
			{
				if(GameConstants.ComboPurchased)
				{
					return;
				}
				UIManager.ui.HideNotificationPanel ();
				GameManager.gameManager.currentDamage--;
				GameConstants.signaldemage++;
				GameManager.gameManager.notificationTime=1;
				UIManager.ui.UpdateDamage();
				if( GameManager.gameManager.currentDamage <= 0 
				    && !GameConstants.isReviveOn)
				{
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
				}
			}
		}
	}
}
