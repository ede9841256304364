// Stand-in for the Unity engine (not Unity itself): SceneManager (loads go through the engine's scene queue).
namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }
public static class SceneManager
{
    public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(name, mode == LoadSceneMode.Additive);
    public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(index, mode == LoadSceneMode.Additive);
    public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) => Engine.QueueLoad(name, mode == LoadSceneMode.Additive);
    public static bool UnloadScene(string name) => Engine.Unload(name);
    public static bool UnloadScene(int index) => Engine.Unload(index);
}
