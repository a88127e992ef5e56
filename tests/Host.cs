using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a clean engine, objects named as the scripts look them up, clips,
/// frames, and a HUD button pressed with the mouse.
/// </summary>
static class Host
{
    static readonly FieldInfo[] statics = typeof(StaticVariables).GetFields(BindingFlags.Public | BindingFlags.Static);
    static readonly object[] initial = statics.Select(f => f.GetValue(null)).ToArray();

    /// <summary>Empty scene, time, input and saved values; the game's statics back to their start.</summary>
    public static void Reset()
    {
        Engine.Reset();
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, initial[i]);
        horsebehaviorlion.ad = 0;
        joystick.isJoyStickTouched = false;
    }

    public static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>An Animation holding these clips, each of the given length; names ending in "!" loop.</summary>
    public static Animation Clips(GameObject go, float length, params string[] names)
    {
        var animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (var n in names)
            animation.AddClip(n.TrimEnd('!'), length, n.EndsWith("!") ? WrapMode.Loop : WrapMode.Once);
        return animation;
    }

    public static AudioClip Sound(float length = 1) => new AudioClip { name = "sound", length = length };

    /// <summary>The object named "HudCamera" with its sounds, also the HUD camera tagged HUDCamera.</summary>
    public static AudioListenerScript HudCamera()
    {
        var hud = Obj("HudCamera", null, "HUDCamera");
        hud.transform.position = new Vector3(0, 0, -10);
        hud.AddComponent<Camera>();
        var audio = hud.AddComponent<AudioListenerScript>();
        foreach (var f in typeof(AudioListenerScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(audio, Sound());
        return audio;
    }

    /// <summary>A private AudioSource of a sound script, by field name.</summary>
    public static AudioSource Source(MonoBehaviour sounds, string field) =>
        (AudioSource)sounds.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sounds);

    /// <summary>A HUD button: sprite, box and DialogButton, at x, y in front of the HUD camera.</summary>
    public static GameObject Button(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<DialogButton>();
        return go;
    }

    public static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Engine.Step(seconds);
    }

    /// <summary>Mouse over the button: pressed for one frame, released the next.</summary>
    public static void Press(GameObject button)
    {
        var cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
        Input.mousePosition = cam.WorldToScreenPoint(button.transform.position);
        Input.mouseButton = true;
        Engine.Step(0.02f);
    }

    public static void Release()
    {
        Input.mouseButton = false;
        Engine.Step(0.02f);
    }

    public static void Click(GameObject button)
    {
        Press(button);
        Release();
    }
}
