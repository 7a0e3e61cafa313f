// Stand-in for the Unity engine's components and assets (not the engine): Camera, Animator,
// PlayableDirector, audio, particles, sprites. Nothing is drawn or heard; the state is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Engine.Find<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>
        /// The result keeps the input z, unlike Unity's orthographic camera, which adds the
        /// camera's own z; the camera's rotation is also ignored here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            float aspect = Screen.width / (float)Screen.height;
            return new Vector3(at.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                               at.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
        }
    }

    /// <summary>An animation event the host sets: a method sent to the object some frames after a trigger or bool.</summary>
    public class AnimEvent
    {
        public string when, method;
        public int frames;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        [SerializeField] List<AnimEvent> events = new List<AnimEvent>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly List<(AnimEvent ev, int left)> due = new List<(AnimEvent, int)>();

        /// <summary>Host: send METHOD to this object FRAMES frames after WHEN ("entry", a trigger or a bool) is set.</summary>
        public Animator On(string when, int frames, string method)
        {
            events.Add(new AnimEvent { when = when, frames = frames, method = method });
            return this;
        }

        void Schedule(string when)
        {
            foreach (AnimEvent e in events.Where(e => e.when == when)) due.Add((e, e.frames));
        }

        public void SetTrigger(string name)
        {
            if (triggers.Contains(name)) return;
            triggers.Add(name);
            Schedule(name);
        }
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was) Schedule(name);
        }
        public void SetInteger(string name, int value) => ints[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        /// <summary>Stand-in only: a trigger stays set until its events are delivered.</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(name);

        internal override void OnEngineStart() => Schedule("entry");

        internal override void OnEngineAnimate()
        {
            if (Time.timeScale == 0) return;
            for (int i = 0; i < due.Count; i++) due[i] = (due[i].ev, due[i].left - 1);
            foreach (var d in due.Where(d => d.left <= 0).ToList())
            {
                due.Remove(d);
                if (!due.Any(o => o.ev.when == d.ev.when)) triggers.Remove(d.ev.when);
                Engine.SendToObject(gameObject, d.ev.method);
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Play does nothing in this stub, while Unity's AudioSource starts playing clip.
        /// </summary>
        public void Play() { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object
    {
        public Vector2 size;
        public Sprite(string name, float width = 1, float height = 1) { this.name = name; size = new Vector2(width, height); }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public virtual Bounds bounds => new Bounds();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size = new Vector2(1, 1);
        public int sortingLayerID;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 w = sprite != null ? sprite.size : size;
                return new Bounds { size = new Vector3(Math.Abs(w.x * s.x), Math.Abs(w.y * s.y), 0) };
            }
        }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        [SerializeField] List<AnimEvent> signals = new List<AnimEvent>();
        readonly List<(AnimEvent ev, int left)> due = new List<(AnimEvent, int)>();

        /// <summary>Host: after each Play (and the start), send METHOD to this object FRAMES frames later.</summary>
        public PlayableDirector Signal(int frames, string method)
        {
            signals.Add(new AnimEvent { when = "play", frames = frames, method = method });
            return this;
        }

        public void Play() { foreach (AnimEvent s in signals) due.Add((s, s.frames)); }

        internal override void OnEngineStart() => Play();

        internal override void OnEngineAnimate()
        {
            if (Time.timeScale == 0) return;
            for (int i = 0; i < due.Count; i++) due[i] = (due[i].ev, due[i].left - 1);
            foreach (var d in due.Where(d => d.left <= 0).ToList())
            {
                due.Remove(d);
                Engine.SendToObject(gameObject, d.ev.method);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// SetFloat always succeeds and stores any name here; Unity returns false for a name that
        /// is not an exposed parameter of the mixer, and its GetFloat reads current values rather
        /// than failing until a value is set.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
