// Stand-in for the Unity engine (not Unity itself): Time, Application, scenes, yield instructions, PlayerPrefs, Input, Debug, Screen.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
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
    public static float realtimeSinceStartup => unscaledTime;
    public static float timeSinceLevelLoad => time - Engine.levelStart;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; private set; }
    internal static void Advance(float dt) { frameCount++; unscaledDeltaTime = dt; unscaledTime += dt; deltaTime = dt * timeScale; time += deltaTime; }
    internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; }
}

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    public static bool isEditor => platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor;
    public static int loadedLevel { get; internal set; } = -1;
    public static string loadedLevelName { get; internal set; } = "";
    public static int levelCount => Engine.scenesByIndex.Count;
    public static void LoadLevel(string name) => Engine.QueueLoad(name, false);
    public static void LoadLevel(int index) => Engine.QueueLoad(index, false);
    public static AsyncOperation LoadLevelAsync(string name) => Engine.QueueLoad(name, false);
    public static AsyncOperation LoadLevelAsync(int index) => Engine.QueueLoad(index, false);
    public static void LoadLevelAdditive(string name) => Engine.QueueLoad(name, true);
    public static void LoadLevelAdditive(int index) => Engine.QueueLoad(index, true);
    public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.QueueLoad(name, true);
    public static AsyncOperation LoadLevelAdditiveAsync(int index) => Engine.QueueLoad(index, true);
    public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); EngineHost.Write("Application.OpenURL: " + url); }
    public static void Quit() { EngineHost.QuitCalled = true; EngineHost.Write("Application.Quit"); }
    internal static void Reset()
    {
        platform = RuntimePlatform.Android; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        loadedLevel = -1; loadedLevelName = "";
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, object> d = new Dictionary<string, object>();
    public static void SetInt(string key, int value) => d[key] = value;
    public static int GetInt(string key, int defaultValue = 0) => d.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static void SetFloat(string key, float value) => d[key] = value;
    public static float GetFloat(string key, float defaultValue = 0f) => d.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static void SetString(string key, string value) => d[key] = value ?? "";
    public static string GetString(string key, string defaultValue = "") => d.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static bool HasKey(string key) => d.ContainsKey(key);
    public static void DeleteKey(string key) => d.Remove(key);
    public static void DeleteAll() => d.Clear();
    public static void Save() { }
}

public static class Debug
{
    static string S(object m) => m == null ? "Null" : m.ToString();
    public static void Log(object message) => EngineHost.Write(S(message));
    public static void Log(object message, Object context) => Log(message);
    public static void LogWarning(object message) => EngineHost.Write("Warning: " + S(message));
    public static void LogError(object message) { lock (EngineHost.Log) EngineHost.Errors.Add(S(message)); EngineHost.Write("Error: " + S(message)); }
    public static void LogError(object message, Object context) => LogError(message);
    public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message);
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
    static readonly bool[] mHeld = new bool[3], mDown = new bool[3], mUp = new bool[3];
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static Touch[] _touches = new Touch[0];

    public static Vector3 mousePosition { get; set; }
    public static Vector3 acceleration { get; set; }
    // Setting the count keeps the first touches and adds stationary ones.
    public static int touchCount
    {
        get => _touches.Length;
        set { var t = new Touch[Math.Max(0, value)]; for (int i = 0; i < t.Length; i++) t[i] = i < _touches.Length ? _touches[i] : new Touch { fingerId = i, phase = TouchPhase.Stationary }; _touches = t; }
    }
    public static Touch[] touches { get => (Touch[])_touches.Clone(); set => _touches = value == null ? new Touch[0] : (Touch[])value.Clone(); }
    public static Touch GetTouch(int index) => _touches[index];
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    public static bool GetMouseButton(int button) => mHeld[button];
    public static bool GetMouseButtonDown(int button) => mDown[button];
    public static bool GetMouseButtonUp(int button) => mUp[button];
    public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;

    // Stand-in only: the host sets input state. Down/up edges last until the end of the next frame.
    public static void SetKeyDown(KeyCode key) => down.Add(key);
    public static void SetKey(KeyCode key, bool pressed)
    {
        if (pressed) { if (held.Add(key)) down.Add(key); }
        else if (held.Remove(key)) up.Add(key);
    }
    public static void SetMouseButton(int button, bool pressed)
    {
        if (mHeld[button] == pressed) return;
        mHeld[button] = pressed; if (pressed) mDown[button] = true; else mUp[button] = true;
    }
    public static void SetAxis(string name, float value) => axes[name] = value;
    public static void SetTouches(params Touch[] t) => touches = t;
    internal static void EndFrame() { down.Clear(); up.Clear(); Array.Clear(mDown); Array.Clear(mUp); }
    internal static void Reset()
    {
        EndFrame(); held.Clear(); Array.Clear(mHeld); axes.Clear();
        _touches = new Touch[0]; mousePosition = acceleration = Vector3.zero;
    }
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    RightShift = 303, LeftShift, RightControl, LeftControl, Mouse0 = 323, Mouse1
}

public static class Screen
{
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
}

public static class QualitySettings
{
    public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
    internal static int level = 3;
    public static int GetQualityLevel() => level;
    public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, 5);
}

public static class Resources
{
    // Assets come from EngineHost.Resources (path -> object); nothing registered gives null.
    public static T Load<T>(string path) where T : Object => EngineHost.Resources.TryGetValue(path, out var o) ? o as T : null;
    // Every object, active or not (as Unity's, though without assets).
    public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindAll(typeof(T), true).ConvertAll(o => (T)o).ToArray();
}

[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute { internal Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }
