using UnityEngine;

// The level-end panel: the win screen or the lose screen (its children 0..3 are texts), home and retry.
public class LevelEnd : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	void OnEnable () {
		winScreen.SetActive (UIManager.ui.bGameWon);
		loseScreen.SetActive (!UIManager.ui.bGameWon);
	}

	public void Home () {
		GameConstants.homeFromLevelEnd = true;
		Application.LoadLevel (0);
	}

	public void Retry () {
		UIManager.RetryCounter++;
		GetComponent<ResetLevel> ().Reset ();
	}
}
