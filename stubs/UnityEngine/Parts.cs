// Stand-in for the Unity engine's rendering, animation, audio, particle and immediate-mode GUI parts:
// plain records of what the game set, with blank named placeholders for art. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name + " (Instance)"; color = source.color; mainTexture = source.mainTexture; }
        public override string ToString() => name + " " + color + " " + (mainTexture?.name ?? "no texture");
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material current;
        bool own;

        /// <summary>This renderer's own material: a shared one is copied on first read, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!own) { current = current == null ? new Material("Default") : new Material(current); own = true; }
                return current;
            }
            set { current = value; own = false; }
        }

        internal override Component CopyTo(GameObject go)
        {
            var r = (Renderer)base.CopyTo(go);
            r.own = false;
            return r;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    /// <summary>Each clip lasts 1 s of clip time; Play starts it and isPlaying holds until that has
    /// run at the clip's speed on scaled time.</summary>
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string clip;
        float startedAt;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public void Play(string name) { clip = name; startedAt = Time.time; }
        public bool isPlaying => clip != null && (Time.time - startedAt) * this[clip].speed < 1;
        public bool IsPlaying(string name) => clip == name && isPlaying;
    }

    public class AudioSource : Component
    {
        /// <summary>How many times Play was called (the stand-in plays no sound).</summary>
        public int plays;
        public void Play() { plays++; }
    }

    public class ParticleEmitter : Component
    {
        public float maxEmission;
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object { }

    public enum EventType { Layout, Repaint }

    /// <summary>The GUI event OnGUI is running for; each frame has a Layout and then a Repaint.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
    }

    public static class GUI
    {
        public static void Box(Rect position, string text, GUIStyle style) => Host.Draw("Box", position, text, style);
        public static void Label(Rect position, string text) => Host.Draw("Label", position, text, null);
    }
}
