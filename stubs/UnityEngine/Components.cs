// Stand-in for Unity's built-in components (not Unity itself): clip animation with events, audio sources
// that play for their clip's length, a camera's field of view, renderers, sphere colliders with raycasts
// and triggers, and a navigation agent that walks straight to its destination. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float time;
        public AnimationClip clip;
        internal float last;
    }

    /// <summary>Plays one clip at a time; time runs with deltaTime times the state's speed, and the clip's
    /// events are sent to this object as it passes them.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public AnimationClip[] clips = new AnimationClip[0];
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] AnimationState playing;

        public AnimationState this[string name]
        {
            get
            {
                if (states == null) states = clips.ToDictionary(c => c.name, c => new AnimationState { clip = c });
                return states.TryGetValue(name, out AnimationState s) ? s : null;
            }
        }

        public bool IsPlaying(string name) { return playing != null && playing == this[name]; }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            s.time = 0;
            s.last = -1;
            playing = s;
            return true;
        }

        void OnEnable() { if (clip != null && playing == null) Play(clip.name); }

        void Update()
        {
            AnimationState s = playing;
            if (s == null) return;
            s.time += Time.deltaTime * s.speed;
            foreach (AnimationEvent e in s.clip.events.ToArray())
                if (e.time > s.last && e.time <= s.time) gameObject.SendMessage(e.functionName);
            s.last = s.time;
            if (s.time < s.clip.length || playing != s) return;
            if (s.clip.wrapMode != WrapMode.Loop) playing = null;
            else { s.time -= s.clip.length; s.last = -1; }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays for the clip's length in real time, or until stopped when it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        [NonSerialized] float played = -1;

        public bool isPlaying { get { return played >= 0; } }
        public void Play() { played = clip != null ? 0 : -1; }
        public void Stop() { played = -1; }

        void Update()
        {
            if (played < 0 || loop) return;
            played += Time.unscaledDeltaTime;
            if (played >= clip.length) played = -1;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Material material;
    }

    /// <summary>A sphere of the given radius round its object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Active()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider k && k.enabled) yield return k;
        }

        /// <summary>The nearest collider that the ray enters; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Active())
            {
                Vector3 center = c.transform.position, oc = origin - center;
                float b = Vector3.Dot(oc, d), k = Vector3.Dot(oc, oc) - c.radius * c.radius, disc = b * b - k;
                if (k <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t >= best) continue;
                best = t;
                hitInfo.transform = c.transform;
                hitInfo.point = origin + d * t;
                hitInfo.normal = (hitInfo.point - center).normalized;
            }
            return hitInfo.transform != null;
        }
    }

    /// <summary>While enabled, walks straight toward its destination at its speed; there is no mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [NonSerialized] Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return enabled;
        }

        void Update()
        {
            if (!destination.HasValue) return;
            Vector3 gap = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = gap.magnitude <= step ? destination.Value : transform.position + gap.normalized * step;
        }
    }
}
