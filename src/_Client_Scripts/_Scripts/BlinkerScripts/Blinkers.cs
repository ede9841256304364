/*
 * Toggles one of a pair of turn-signal buttons and drives the matching blinker on the player's
 * car. StartBlinker flips myChild on or off. Turning one side on first hides the paired
 * otherBlinker's icon and clears its blinkerOn. It then calls StartLeftBlinker or
 * StartRightBlinker on the car's VehicleControl, passing true when turning on and false when
 * turning off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blinkers : MonoBehaviour {

	public enum BlinkerType
	{
		Left = 0 , 
		Right
	};
	public BlinkerType myType;
	[HideInInspector]
	public bool blinkerOn;
	public Blinkers otherBlinker;

	public GameObject myChild;
	// Use this for initialization
	void Start () {
		if(myChild != null)
		{
			myChild.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(130.2f,85.3f);
		}
	}

	public void StartBlinker()
	{
		// GameManager.gameManager and its myCar must be set, and myCar must carry a
		// VehicleControl.
		VehicleControl myCar = GameManager.gameManager.myCar.GetComponent<VehicleControl>();
		print(myCar.name);
        // Whether myChild is active is the toggle state, so pressing the button twice turns the
        // blinker on and then off.
        if (!myChild.activeSelf)
        {
            myChild.SetActive(true);
            otherBlinker.StopBlinker();
            otherBlinker.blinkerOn = false;
            blinkerOn = true;
            FlurryHelper.LogEvent("Blinkers");
           
            if (myType == BlinkerType.Right)
            {
                myCar.StartRightBlinker(true);
            }
            else if (myType == BlinkerType.Left)
            {
                myCar.StartLeftBlinker(true);
            }
        }
        else
        {
            myChild.SetActive(false);
            blinkerOn = false;
            if (myType == BlinkerType.Right)
            {
                myCar.StartRightBlinker(false);
            }
            else if (myType == BlinkerType.Left)
            {
                myCar.StartLeftBlinker(false);
            }
        }
	
		
	}

	public void StopBlinker()
	{
		// StartBlinker checks myChild, but this hides child 0, so the pairing relies on myChild
		// being the first child.
		transform.GetChild(0).gameObject.SetActive(false);
	}
	void UpdateBlinker()
	{
           
	}
}
