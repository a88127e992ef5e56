// Stand-in for the game engine's animation, audio and 2D rendering types (namespace UnityEngine).
// Nothing is drawn or heard: clips are names with a length, which is all the scripts ask about.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once, Loop }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float length;
        public float speed = 1;
        public WrapMode wrapMode;
        internal bool playing;
        internal float start;

        // A clip that does not loop ends after length / speed seconds of scaled time.
        internal bool Running => playing && (wrapMode == WrapMode.Loop || (Time.time - start) * speed < length);
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The state of that clip, or null when there is none.</summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

        /// <summary>For the host: the clips the scene would hold.</summary>
        public void AddClip(string name, float length, WrapMode wrapMode = WrapMode.Once) =>
            states[name] = new AnimationState { name = name, length = length, wrapMode = wrapMode };

        /// <summary>Stops the other clips and starts this one; one already playing goes on.</summary>
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) return false;
            if (!state.Running) state.start = Time.time;
            foreach (var s in states.Values) s.playing = s == state;
            return true;
        }

        public void Stop()
        {
            foreach (var s in states.Values) s.playing = false;
        }

        public void Stop(string name)
        {
            if (this[name] != null) this[name].playing = false;
        }

        public bool IsPlaying(string name) => this[name]?.Running == true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        float vol = 1;
        bool playing;
        float start;

        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }

        // Sound runs on unscaled time; a clip that does not loop ends after its length.
        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - start < clip.length);

        public void Play()
        {
            playing = true;
            start = Time.unscaledTime;
        }

        public void Stop() => playing = false;
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Rect rect, textureRect;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        public bool interactable = true;
        float current;

        /// <summary>Kept within minValue..maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    /// <summary>No navigation mesh: the agent walks straight to its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 target;

        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        internal void Walk()
        {
            velocity = Vector3.zero;
            if (!enabled || !hasPath || !gameObject.activeInHierarchy) return;
            var to = target - transform.position;
            float step = speed * Time.deltaTime;
            transform.position += to.magnitude <= step ? to : to.normalized * step;
            if (remainingDistance <= stoppingDistance) hasPath = false;
            else velocity = to.normalized * speed;
        }
    }
}
