/*
 * Keeps its object across the next scene load and then removes it. If the "First Time" preference
 * is not 1 it goes immediately; otherwise, after two seconds, it re-enables the GameManager's
 * audio and records when the game started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {

    }
    void OnLevelWasLoaded(int level)
    {

        // The key defaults to 0 when it is missing, so only a stored 1 delays removal.
        if (PlayerPrefs.GetInt("First Time") != 1)
        {
            Destroy(gameObject);
        }

        Invoke("Destruct", 2f);

    }

    void Destruct()
    {
        if (GameManager.gameManager != null)
        {
            GameManager.gameManager.gameObject.GetComponent<AudioSource>().enabled = true;
            // Time since the level loaded is truncated to whole seconds, so 2.7 becomes 2.
            GameManager.gameManager.timeToStartGame = (int)Time.timeSinceLevelLoad;
        }
        Destroy(gameObject);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Pausing the application removes the object at once, and any pending Destruct never runs.
        if (pauseStatus)
            Destroy(gameObject);
    }
}
