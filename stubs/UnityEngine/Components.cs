// Stand-in for the Unity engine (not Unity itself): state-only components and assets, and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine;

public class Animator : Behaviour
{
    // Stand-in only: every state played, the last one last.
    public readonly List<string> playedStates = new List<string>();
    public string lastPlayedState => playedStates.Count > 0 ? playedStates[playedStates.Count - 1] : null;
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedStates.Add(stateName);
}

public class AudioClip : Object { }
public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public bool playOnAwake { get; set; } = true;
    public float spatialBlend { get; set; }
    public bool isPlaying { get; private set; }
    // playOnAwake: enabling the component starts its clip, disabling stops it.
    internal override void EnabledChanged() { isPlaying = enabled && playOnAwake && clip != null && gameObject.activeInHierarchy; }
}
public class AudioListener : Behaviour
{
    public static float volume { get; set; } = 1f;
}

public class Camera : Behaviour
{
    // The first enabled camera on an active object tagged MainCamera, else the first one.
    public static Camera main
    {
        // This stub falls back to the first enabled untagged camera, unlike Unity, where having no
        // enabled camera tagged MainCamera gives null.
        get
        {
            Camera first = null;
            foreach (Camera c in Engine.FindAll(typeof(Camera), false))
            {
                if (!c.enabled) continue;
                if (c.CompareTag("MainCamera")) return c;
                if (first == null) first = c;
            }
            return first;
        }
    }
}
public class Projector : Behaviour { }

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    Material[] mats = new Material[0];
    bool owned;
    // As in Unity, .material(s) hands out this renderer's own copy of the shared material(s).
    public Material material { get { Own(); return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; owned = true; } }
    void Own()
    {
        if (owned) return; owned = true;
        for (int i = 0; i < mats.Length; i++) if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
    }
}
public class MeshRenderer : Renderer { }

/// <summary>
/// Any name gives a new shader in this stub; Unity's Shader.Find returns null for a shader it
/// cannot find.
/// </summary>
public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
public class Material : Object
{
    public Material(Shader shader) { this.shader = shader; }
    public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
    public Shader shader { get; set; }
    public Color color { get; set; } = Color.white;
    public Texture mainTexture { get; set; }
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
}
public class Texture2D : Texture
{
    // Stand-in only: the encoded image bytes given to LoadImage.
    public byte[] data;
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    public bool LoadImage(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0) return false;
        data = bytes;
        if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P') { width = BE(bytes, 16); height = BE(bytes, 20); }
        return true;
    }
    static int BE(byte[] b, int o) => (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3];
}
public class Sprite : Object
{
    public Texture2D texture { get; private set; }
    public Rect rect { get; private set; }
    public Vector2 pivot { get; private set; }
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
}

[RequireComponent(typeof(RectTransform))]
public class Canvas : Behaviour { }

// An HTTP GET that completes in the background; file:// URLs are read at once.
public class WWW : CustomYieldInstruction
{
    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
    volatile bool done;
    byte[] _bytes;
    string _error;

    public WWW(string url)
    {
        this.url = url;
        if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
        {
            try { _bytes = File.ReadAllBytes(new Uri(url).LocalPath); }
            catch (Exception e) { _error = "Couldn't open file " + url + ": " + e.Message; }
            done = true;
            return;
        }
        Task.Run(async () =>
        {
            try
            {
                using (var resp = await http.GetAsync(url))
                {
                    _bytes = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { _error = e.InnerException?.Message ?? e.Message; }
            finally { done = true; }
        });
    }
    public string url { get; }
    public string error => done ? _error : null;
    public byte[] bytes => done && _bytes != null ? _bytes : new byte[0];
    public string text
    {
        get
        {
            var b = bytes; int o = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, o, b.Length - o);
        }
    }
    public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
    public override bool keepWaiting => !done;
}
