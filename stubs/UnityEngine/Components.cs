// Stand-in for the Unity engine's built-in components and services (physics, animation, camera, audio, GUI, level loading, PlayerPrefs, Debug): no renderer, no sound device, no art.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A body of mass 1 with no gravity: the next fixed step applies the forces added, then moves it by its velocity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        internal Vector3 force;

        public void AddForce(Vector3 force) { this.force += force; }
        public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.fixedDeltaTime; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3? last;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        /// <summary>Moves the rigidbodies, then finds the spheres that met during the step, swept from where each was at the last step, and tells both sides in the order they met.</summary>
        internal static void Step()
        {
            List<SphereCollider> spheres = Object.FindObjectsOfType<SphereCollider>().ToList();
            foreach (SphereCollider s in spheres) s.last = s.last ?? s.transform.position;
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
            {
                r.velocity += r.force * Time.fixedDeltaTime;
                r.force = Vector3.zero;
                r.transform.position += r.velocity * Time.fixedDeltaTime;
                r.transform.Rotate(r.angularVelocity * Time.fixedDeltaTime * Mathf.Rad2Deg);
            }
            var met = new List<Tuple<float, SphereCollider, SphereCollider>>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger || a.rigidbody || b.rigidbody)) continue;
                    Vector3 p = a.last.Value - b.last.Value, d = a.transform.position - a.last.Value - b.transform.position + b.last.Value;
                    float t = d.sqrMagnitude > 0 ? Mathf.Clamp01(-Vector3.Dot(p, d) / d.sqrMagnitude) : 0;
                    if ((p + d * t).magnitude <= a.radius + b.radius) met.Add(Tuple.Create(t, a, b));
                }
            foreach (var m in met.OrderBy(m => m.Item1))
                if (m.Item2.gameObject.activeInHierarchy && m.Item3.gameObject.activeInHierarchy)
                {
                    Meet(m.Item2, m.Item3);
                    Meet(m.Item3, m.Item2);
                }
            foreach (SphereCollider s in spheres) s.last = s.transform.position;
        }

        static void Meet(Collider a, Collider b)
        {
            if (a.isTrigger || b.isTrigger) Engine.Broadcast(a.gameObject, "OnTriggerEnter", b);
            else Engine.Broadcast(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
        }
    }

    public enum PlayMode { StopSameLayer }

    public class AnimationState
    {
        public float time, length = 1, speed = 1;
        internal bool playing;
    }

    /// <summary>Named states that run one at a time; the art is missing, so each clip is a blank one of one second.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string queued;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
                return s;
            }
        }

        public void Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            Stop();
            this[name].playing = true;
        }

        public void CrossFade(string name, float fadeLength = 0.3f)
        {
            if (!this[name].playing) Play(name);
        }

        public void CrossFadeQueued(string name, float fadeLength) { queued = name; }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
        }

        void Update()
        {
            foreach (AnimationState s in states.Values.ToList())
                if (s.playing && (s.time += Time.deltaTime * s.speed) >= s.length)
                {
                    s.playing = false;
                    s.time = 0;
                    if (queued != null) Play(queued);
                    queued = null;
                }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>No sound device: a clip that plays is printed.</summary>
    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip) Console.WriteLine("sound " + clip.name);
        }
    }

    /// <summary>Keeps what the last frame drew.</summary>
    public static class GUI
    {
        internal static List<string> drawn = new List<string>();

        public static void Label(Rect position, string text) { drawn.Add(text); }
        public static string TextArea(Rect position, string text) { drawn.Add(text); return text; }
    }

    /// <summary>The scenes of other levels are not part of this code: a load is printed and recorded.</summary>
    public static class Application
    {
        public static int loadedLevel = -1;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Console.WriteLine("load level " + index);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
