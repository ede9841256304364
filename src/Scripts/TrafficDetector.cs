/*
 * Detects a car running a red signal using paired triggers. A trigger with detect set marks the
 * TrafficDetector on its detector object or a parent as red when a Car enters. A Car then entering
 * a red trigger without detect costs a damage point, counts a signal offence and may end the game,
 * unless the combo was purchased.
 */
using UnityEngine;

public class TrafficDetector : MonoBehaviour {
	public string InstructorMsg;

	bool causedDamage;

	[HideInInspector]
	public bool right = false, left = false;

	string msg;

	public bool isRed = false;
	public bool detect = false;
	public GameObject detector;

	void Start()
	{
		causedDamage = false;
		if(GameManager.gameManager.CompanionSelect.justin)
		{
			msg = "Breaking the signal will cost you a life!";
		}
		else
		{
			msg = "Oh no! You lose a life for breaking the signal!";
		}
	}

	void OnEnable()
	{
		// Re-enabling clears the red state; within this class it is never cleared otherwise, so
		// once red every later Car entry costs another point.
		isRed = false;
	}
	
	void OnTriggerEnter( Collider obj)
	{
		if ( obj.tag == "Car")
		{
			Vector3 relative = ( obj.gameObject.transform.position - this.gameObject.transform.position).normalized;
			if ( detect)
			{
				detector.GetComponentInParent<TrafficDetector>().isRed = true;
			}

			if ( isRed)
			{
				if ( !detect && !GameConstants.ComboPurchased)
				{
					UIManager.ui.HideNotificationPanel ();
					GameManager.gameManager.currentDamage--;
					GameConstants.signaldemage++;
					GameManager.gameManager.notificationTime=1;
					causedDamage = true;
					UIManager.ui.UpdateDamage();
					// The game is lost only when damage reaches zero or below and revive is not
					// on.
					if( GameManager.gameManager.currentDamage <= 0 
				    	&& !GameConstants.isReviveOn)
					{
						GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					}
				}
			}
		}
	}
}
