// Stand-in for the Unity engine's components, services and math (Euler order Z, X, Y): nothing drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Mass 1, no gravity: the next fixed step applies the forces, then moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 force) { this.force += force; }
        // Nothing is drawn, so a spin is not kept.
        public void AddRelativeTorque(Vector3 torque) { }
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
        // Moves the bodies, then tells both sides of each pair of spheres that met, swept along the step.
        internal static void Step()
        {
            List<SphereCollider> spheres = Object.FindObjectsOfType<SphereCollider>().ToList();
            foreach (SphereCollider s in spheres) s.last = s.last ?? s.transform.position;
            foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
            {
                r.velocity += r.force * Time.deltaTime;
                r.force = Vector3.zero;
                r.transform.position += r.velocity * Time.deltaTime;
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

    // The art is missing: each clip is a blank one of one second.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string queued;

        public AnimationState this[string name]
        {
            get { return states.ContainsKey(name) ? states[name] : states[name] = new AnimationState(); }
        }

        public void Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            Stop();
            this[name].playing = true;
        }

        /// <summary>
        /// Unlike Unity, which blends into the clip over fadeLength, this stub ignores the fade and
        /// starts the clip at once unless it is already playing.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f)
        {
            if (!this[name].playing) Play(name);
        }

        /// <summary>
        /// Unity keeps each queued clip and fades it in over fadeLength; this stub keeps only the
        /// last name queued and ignores the fade.
        /// </summary>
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

    // No mesh: walks straight to the destination, facing the way it goes, until within stoppingDistance.
    public class NavMeshAgent : Behaviour
    {
        public float speed, stoppingDistance;
        Vector3 destination;
        bool moving;

        public void SetDestination(Vector3 point) { destination = point; moving = true; }
        public void Stop() { moving = false; }

        void Update()
        {
            if (!moving) return;
            Vector3 toDestination = destination - transform.position;
            float distance = toDestination.magnitude;
            if (distance <= stoppingDistance) { moving = false; return; }

            transform.rotation = Quaternion.LookRotation(toDestination);
            transform.position += toDestination * (Mathf.Min(speed * Time.deltaTime, distance) / distance);
        }
    }

    public class Camera : Behaviour { public float fieldOfView = 60; }

    public class AudioClip : Object { }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Unity plays the clip at the position; this stub only prints its name.
            if (clip) Console.WriteLine("sound " + clip.name);
        }
    }

    public static class GUI
    {
        internal static List<string> drawn = new List<string>();

        public static void Label(Rect position, string text) { drawn.Add(text); }
        public static string TextArea(Rect position, string text) { drawn.Add(text); return text; }
    }

    public static class Application
    {
        /// <summary>
        /// In Unity this is the index of the loaded level. Here it stays -1 until LoadLevel, which
        /// only records the index and prints it without loading anything.
        /// </summary>
        public static int loadedLevel = -1;

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Console.WriteLine("load level " + index);
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>
        /// Unity keeps PlayerPrefs on disk between runs; this stub holds them in memory, so funds
        /// and bought guns start empty on every run.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? values[key] : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float sqrMagnitude { get { return Dot(this, this); } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator *(float f, Vector3 a) { return a * f; }
        public static Vector3 operator /(Vector3 a, float f) { return a * (1 / f); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float length = current.magnitude + Mathf.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
            float angle = (float)Math.Acos(Mathf.Clamp(Dot(current.normalized, target.normalized), -1, 1));
            if (angle <= maxRadiansDelta || current == zero) return target.normalized * length;
            Vector3 axis = Cross(current, target) == zero ? up : Cross(current, target);
            return Quaternion.AngleAxis(maxRadiansDelta * Mathf.Rad2Deg, axis) * current.normalized * length;
        }

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            Vector3 v = axis.normalized * (float)Math.Sin(degrees * Mathf.Deg2Rad / 2);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(degrees * Mathf.Deg2Rad / 2));
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler(-(float)Math.Asin(f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public Vector3 eulerAngles
        {
            get
            {
                double sinX = Math.Max(-1, Math.Min(1, 2 * (w * x - y * z)));
                return new Vector3(Deg(Math.Asin(sinX)), Deg(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Deg(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        static float Deg(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp(float v, float min, float max) { return Math.Max(min, Math.Min(max, v)); }
        public static float Clamp01(float v) { return Clamp(v, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Sin(float radians) { return (float)Math.Sin(radians); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        // Spread, since System.Random gives alike sequences for nearby seeds.
        public static int seed { set { source = new System.Random(unchecked(value * -1640531535)); } }
        public static float value { get { return (float)source.NextDouble(); } }
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Rect
    {
        /// <summary>
        /// Unity's Rect keeps its position and size; this stub keeps none of its arguments.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1024, height = 768;
    }
}
