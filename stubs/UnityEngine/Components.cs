// Stand-in for the engine (UnityEngine): the built-in components the game's scripts use
// (renderers, lights, cameras, colliders, text, particles, sound and animation). Not the engine;
// written from the scripts' call sites. The speaker's stand-in is one output line per sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public enum RenderTextureFormat { ARGB32 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public readonly int width, height, depth;
        public bool created;

        /// <summary>
        /// The format argument is ignored in this stub, unlike Unity, which keeps it as the
        /// texture's format.
        /// </summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base("RenderTexture")
        {
            this.width = width; this.height = height; this.depth = depth;
        }

        /// <summary>
        /// Create and Release only set the flag here, while Unity builds the texture on the
        /// graphics device and frees it again.
        /// </summary>
        public bool Create() { created = true; return true; }

        public void Release() { created = false; }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 o;
            return offsets.TryGetValue(propertyName, out o) ? o : new Vector2(0, 0);
        }

        internal Material Copy()
        {
            Material m = new Material { color = color };
            foreach (var kv in textures) m.textures[kv.Key] = kv.Value;
            foreach (var kv in offsets) m.offsets[kv.Key] = kv.Value;
            return m;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CloneFor(GameObject owner)
        {
            Renderer r = (Renderer)base.CloneFor(owner);
            r.material = material.Copy();
            return r;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Camera : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    /// <summary>Counts the bursts it was asked to play.</summary>
    public class ParticleSystem : Component
    {
        public int bursts;

        /// <summary>
        /// Clear does nothing in this stub, unlike Unity, which removes the system's particles;
        /// Play here only counts a burst.
        /// </summary>
        public void Clear() { }
        public void Play() { bursts++; }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        private bool playing;
        private float playedFor;
        private float delayLeft;

        /// <summary>True from Play until the clip's length has passed; a looping clip never ends.</summary>
        public bool isPlaying { get { return playing; } }

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            playedFor = 0;
            delayLeft = delay;
            if (delay <= 0) Engine.Sound(this);
        }

        public void Stop() { playing = false; }

        internal void Advance(float dt)
        {
            if (!playing) return;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft <= 0) Engine.Sound(this);
                return;
            }
            // Play time here grows by the frame time whatever the pitch, unlike Unity, where pitch
            // changes how fast, and so how long, the clip plays.
            playedFor += dt;
            if (!loop && playedFor >= clip.length) playing = false;
        }

        internal override Component CloneFor(GameObject owner)
        {
            AudioSource a = (AudioSource)base.CloneFor(owner);
            a.playing = false;
            return a;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;

        public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
    }

    public class AnimationClip : Object
    {
        public readonly float length;
        public readonly AnimationEvent[] events;

        public AnimationClip(string name, float length, params AnimationEvent[] events)
        {
            this.name = name; this.length = length; this.events = events;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        internal readonly AnimationClip clip;
        internal bool playing;

        internal AnimationState(AnimationClip clip) { this.clip = clip; }
    }

    public class Animation : Behaviour
    {
        private AnimationClip defaultClip;
        private AnimationState state;

        public AnimationClip clip
        {
            get { return defaultClip; }
            // Only one state is held, and setting clip replaces it, so the indexer knows just that
            // clip's name, unlike Unity, which keeps a state for each added clip.
            set { defaultClip = value; state = new AnimationState(value); }
        }

        public AnimationState this[string name] { get { return state.clip.name == name ? state : null; } }

        /// <summary>True until the clip's time passes its length; time runs at the state's speed.</summary>
        public bool isPlaying { get { return state != null && state.playing; } }

        public void Play()
        {
            state.time = 0;
            state.playing = true;
            FireEvents(-1, 0);
        }

        public void Stop()
        {
            state.playing = false;
            state.time = 0;
        }

        internal void Advance(float dt)
        {
            if (state == null || !state.playing) return;
            float before = state.time;
            state.time += dt * state.speed;
            FireEvents(before, state.time);
            if (state.time >= state.clip.length) state.playing = false;
        }

        private void FireEvents(float after, float upTo)
        {
            foreach (AnimationEvent e in state.clip.events)
                if (e.time > after && e.time <= upTo) Engine.SendMessage(gameObject, e.functionName);
        }

        internal override Component CloneFor(GameObject owner)
        {
            Animation a = (Animation)base.CloneFor(owner);
            a.state = new AnimationState(defaultClip);
            return a;
        }
    }
}
