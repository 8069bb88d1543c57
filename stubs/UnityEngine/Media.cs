// Stand-in for Unity's audio, animation, particles and renderers as plain state: nothing is played or
// drawn; each keeps what was asked of it (AudioSource.isPlaying, AudioMixer values, the Animator's last
// state and parameters, the Animation played, ParticleSystem playing and main module).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public string currentState;
        public readonly List<string> triggers = new List<string>();
        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        /// <summary>
        /// Each call appends, so a trigger set twice is recorded twice, whereas Unity holds a
        /// trigger as one flag until a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Animation : Behaviour
    {
        public string lastPlayed;
        public bool isPlaying { get { return lastPlayed != null; } }
        public bool Play() { lastPlayed = ""; return true; }
        public bool Play(string animation) { lastPlayed = animation; return true; }
        public void Stop() { lastPlayed = null; }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
        }
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem s) { system = s; }
            public MinMaxGradient startColor { get { return system.startColor; } set { system.startColor = value; } }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
        }
        internal MinMaxGradient startColor = new MinMaxGradient(Color.white);
        internal bool loop = true;
        public bool isPlaying { get; private set; }
        public MainModule main { get { return new MainModule(this); } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class Sprite : Object { }
    public class TextAsset : Object
    {
        public string text;
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
    }

    public class MeshRenderer : Renderer { }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A plain field that hands back the assigned Material itself, while Unity's
        /// Renderer.material getter gives the renderer its own copy.
        /// </summary>
        public Material material;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public SpriteMaskInteraction maskInteraction;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and returns true, while Unity's mixer returns false for a name that is
        /// not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.Networking { public class UnityWebRequest { } }
namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
