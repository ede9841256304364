using UnityEngine;

// The level end, active while the level plays (GameManager writes the lose texts through it): the level-end panel's
// win screen or lose screen (its children 0..3 are texts), home and retry.
public class LevelEnd : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	// each level starts not won
	void Start () {
		GameData.ClearLevelData ();
	}

	// the win screen once the level is won, else the lose screen (lost or out of time)
	void Update () {
		winScreen.SetActive (GameData.levelWon);
		loseScreen.SetActive (!GameData.levelWon);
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
