/*
 * Checks a Car's heading on entering this trigger and flags a wrong-side entry once. Until a
 * wrong-side entry happens, each entry hides the notification panel and is checked again.
 */
using UnityEngine;

public class WrongSide : MonoBehaviour {
	public string msg;
	private bool isMsgShowed = false;
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag=="Car")
		{
			if(!isMsgShowed){
				UIManager.ui.HideNotificationPanel ();
				Debug.Log("local angle of the vehicle"+obj.transform.rotation.y);
				// A yaw above 180 degrees, such as 270, counts as the right side; 90 counts as
				// wrong and sets a two-second notification time.
				if(obj.transform.eulerAngles.y > 180f)
				{
					Debug.Log("right side");
				}
				else
				{
					Debug.Log("wrong side");
					isMsgShowed = true;
					GameManager.gameManager.notificationTime=2;
				}
			}
		}
	}

	private void causeDamage()
	{
		if(GameConstants.ComboPurchased)
		{
			return;
		}
		GameManager.gameManager.currentDamage--;
		UIManager.ui.UpdateDamage();
		if( GameManager.gameManager.currentDamage <= 0 
		   && !GameConstants.isReviveOn)
		{
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
		}
	}
}
