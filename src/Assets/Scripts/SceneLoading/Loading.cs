/*
 * Keeps one persistent loader that loads a scene asynchronously, turns on its child objects and
 * writes the load progress into a text field every frame until the load is done, then hides the
 * children again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

    public static Loading load;
    public Text loadingPercent;


    void Awake() {
        // The first instance survives scene changes and becomes load; any later copy destroys
        // itself.
        if (load == null) {
            DontDestroyOnLoad(gameObject);
            load = this;
        } else if (load != this) {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update() {

    }

    public void LoadLevelWithPercentage(string level) {
        // Starting the coroutine by its string name means it can also be stopped by that name.
        StartCoroutine("LoadLevelWithPercentageInternal", level);
        foreach (Transform child in transform) {
            child.gameObject.SetActive(true);
        }
    }

    private IEnumerator LoadLevelWithPercentageInternal(string levelName) {
        AsyncOperation async = Application.LoadLevelAsync(levelName);
        loadingPercent.text = (async.progress * 100).ToString();

        while (!async.isDone) {
            yield return null;
            // progress runs from 0 to 1, so 0.45 is shown as "45", with no percent sign and no
            // rounding.
            loadingPercent.text = (async.progress * 100).ToString();
        }
        Debug.Log("Loading complete");

        foreach (Transform child in transform) {
            child.gameObject.SetActive(false);
        }
    }
}
