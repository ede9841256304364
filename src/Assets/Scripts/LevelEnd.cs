using UnityEngine;

// The level-end panel: the win screen or the lose screen (its children 0..3 are texts), home and retry.
public class LevelEnd : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	// shown as the level is won (GAMEWIN), lost or out of time
	void OnEnable () {
		bool won = GameManager.gameManager.currentGameState == GameManager.AllGameStates.GAMEWIN;
		winScreen.SetActive (won);
		loseScreen.SetActive (!won);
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
