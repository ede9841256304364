// Stand-in for the Unity engine (not Unity itself): Time, Application, scenes, yield instructions, PlayerPrefs, Input, Debug.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum RuntimePlatform { OSXEditor = 0, Android = 11 }
public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }
public class AsyncOperation : YieldInstruction
{
    public bool isDone { get; internal set; }
    public float progress { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}
public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public void Reset() { }
}

public static class Time
{
    public static float time { get; private set; }
    public static float deltaTime { get; private set; }
    public static float unscaledTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float timeSinceLevelLoad => time - Engine.levelStart;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }
    internal static void Advance(float dt) { frameCount++; unscaledDeltaTime = dt; unscaledTime += dt; deltaTime = dt * timeScale; time += deltaTime; }
    internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; }
}

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    public static int loadedLevel { get; internal set; } = -1;
    public static string loadedLevelName { get; internal set; } = "";
    public static void LoadLevel(string name) => Engine.QueueLoad(name, false);
    public static void LoadLevel(int index) => Engine.QueueLoad(index, false);
    public static AsyncOperation LoadLevelAsync(string name) => Engine.QueueLoad(name, false);
    public static void LoadLevelAdditive(string name) => Engine.QueueLoad(name, true);
    public static void LoadLevelAdditive(int index) => Engine.QueueLoad(index, true);
    public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.QueueLoad(name, true);
    /// <summary>
    /// OpenURL only records the URL and writes a log line, unlike Unity, which hands the URL to the
    /// system to open.
    /// </summary>
    public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); EngineHost.Write("Application.OpenURL: " + url); }
    /// <summary>
    /// Quit only sets a flag and writes a log line, unlike Unity, which shuts down the running
    /// player.
    /// </summary>
    public static void Quit() { EngineHost.QuitCalled = true; EngineHost.Write("Application.Quit"); }
    internal static void Reset()
    {
        platform = RuntimePlatform.Android; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        loadedLevel = -1; loadedLevelName = "";
    }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Preferences live in this static dictionary for the life of the process only, unlike Unity,
    /// which keeps PlayerPrefs between runs.
    /// </summary>
    static readonly Dictionary<string, object> d = new Dictionary<string, object>();
    public static void SetInt(string key, int value) => d[key] = value;
    public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static bool HasKey(string key) => d.ContainsKey(key);
    public static void DeleteAll() => d.Clear();
    /// <summary>
    /// Save is empty here, unlike Unity, which writes the preferences to disk.
    /// </summary>
    public static void Save() { }
}

public static class Debug
{
    static string S(object m) => m == null ? "Null" : m.ToString();
    public static void Log(object message) => EngineHost.Write(S(message));
    public static void LogWarning(object message) => EngineHost.Write("Warning: " + S(message));
    public static void LogError(object message) { lock (EngineHost.Log) EngineHost.Errors.Add(S(message)); EngineHost.Write("Error: " + S(message)); }
}

public enum TouchPhase { Stationary = 2 }
public struct Touch
{
    public int fingerId { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
    static Touch[] _touches = new Touch[0];

    public static Vector3 mousePosition { get; set; }
    public static Vector3 acceleration { get; set; }
    // Setting the count keeps the first touches and adds stationary ones.
    public static int touchCount
    {
        get => _touches.Length;
        set { var t = new Touch[Math.Max(0, value)]; for (int i = 0; i < t.Length; i++) t[i] = i < _touches.Length ? _touches[i] : new Touch { fingerId = i, phase = TouchPhase.Stationary }; _touches = t; }
    }
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButton(int button) => mHeld[button];
    public static bool GetMouseButtonDown(int button) => mDown[button];
    public static bool GetMouseButtonUp(int button) => mUp[button];

    // Stand-in only: the host sets input state. Down/up edges last until the end of the next frame.
    public static void SetKeyDown(KeyCode key) => down.Add(key);
    public static void SetMouseButton(int button, bool pressed)
    {
        if (mHeld[button] == pressed) return;
        mHeld[button] = pressed; if (pressed) mDown[button] = true; else mUp[button] = true;
    }
    internal static void EndFrame() { down.Clear(); Array.Clear(mDown); Array.Clear(mUp); }
    internal static void Reset()
    {
        EndFrame(); Array.Clear(mHeld);
        _touches = new Touch[0]; mousePosition = acceleration = Vector3.zero;
    }
}

public enum KeyCode
{
    Escape = 27,
    K = 107, L, P = 112, T = 116,
    LeftShift = 304
}

public static class QualitySettings
{
    /// <summary>
    /// The six names are fixed in this stub, unlike Unity, which returns the quality levels set up
    /// in the project.
    /// </summary>
    public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
    internal static int level = 3;
    public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, 5);
}

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute { internal Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
