// Stand-in for the Unity engine (not Unity itself): SceneManager (loads go through the engine's scene queue).
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static bool UnloadScene(string name) => Engine.Unload(name);
}
