// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform): not the engine, only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public override string ToString() { return name; }

        /// <summary>An active copy of a prefab object, its components and children; references inside the copy point at the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component c = original as Component;
            GameObject src = c ? c.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(src, null, map);
            foreach (Object o in map.Values)
                foreach (System.Reflection.FieldInfo f in o.GetType().GetFields())
                {
                    Object v = f.GetValue(o) as Object;
                    if (!ReferenceEquals(v, null) && map.ContainsKey(v)) f.SetValue(o, map[v]);
                }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return map[original];
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag };
            go.SetActive(parent != null && src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(k => !(k is Transform)))
            {
                Component k = (Component)c.MemberwiseClone();
                Behaviour b = k as Behaviour;
                if (b) b.awake = b.live = b.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform t in src.transform.children) Clone(t.gameObject, go.transform, map);
            return go;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            if (!go) return;
            Engine.Sleep(go);
            foreach (Behaviour b in Engine.Tree(go, false).ToList())
                if (b.awake) Engine.Send(b, "OnDestroy");
            foreach (Behaviour b in Engine.Tree(go, false).ToList()) b.destroyed = true;
            go.transform.parent = null;
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
        }

        public static void Destroy(Object obj, float seconds)
        {
            Engine.StartCoroutine(null, DestroyLater(obj, seconds));
        }

        static IEnumerator DestroyLater(Object obj, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Destroy(obj);
        }

        /// <summary>The components of type T on active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(new[] { this });
            else Engine.Sleep(this);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(new[] { this });
            return c;
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        /// <summary>Calls the method of that name, private ones too, on each behaviour of an active object.</summary>
        public void SendMessage(string message, object arg = null)
        {
            if (!activeInHierarchy || !Engine.Broadcast(this, message, arg))
                Console.WriteLine("SendMessage " + message + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, live, started;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value && awake && gameObject.activeInHierarchy) { live = true; Engine.Send(this, "OnEnable"); }
                else if (!value && live) { live = false; Engine.Send(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    /// <summary>Position and rotation relative to the parent; the parent's scale is not applied.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return up; }
            set
            {
                if (up != null) up.children.Remove(this);
                up = value;
                if (up != null) up.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
            set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
        }

        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menu) { }
    }
}
