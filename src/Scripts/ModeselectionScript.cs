/*
 * Pages through chapter cards one at a time by hiding the current page and showing its neighbour.
 * It also shows or hides the level-select panel.
 */
using UnityEngine;
using UnityEngine.UI;

// The chapter (mode) selection screen: its pages of chapter cards and the free-drive panel.
public class ModeselectionScript : MonoBehaviour {

	public static ModeselectionScript instance;
	public GameObject[] pages;
	public Button leftButton;
	public GameObject LevelSelectPanel;
	int currentPage;

	void Awake () {
		instance = this;
	}

	public void NextPage () {
		// Past the last page or before the first, the buttons do nothing. currentPage starts at 0,
		// so page 0 should be the one active first.
		if (currentPage < pages.Length - 1) {
			pages [currentPage].SetActive (false);
			pages [++currentPage].SetActive (true);
		}
	}

	public void PrevPage () {
		if (currentPage > 0) {
			pages [currentPage].SetActive (false);
			pages [--currentPage].SetActive (true);
		}
		if (currentPage == 0)
			leftButton.gameObject.SetActive (false);
	}

	public void showLevelSelectPanel () {
		LevelSelectPanel.SetActive (true);
	}

	public void backButton () {
		LevelSelectPanel.SetActive (false);
	}
}
