using UnityEngine;

// The level-end button to the garage: the main menu opens it for CAR_SELECT.
public class GarageButtons : MonoBehaviour {

	public void OpenGarage () {
		GameConstants.constants.currentScene = GameConstants.Scenes.CAR_SELECT;
		Application.LoadLevel (0);
	}
}
