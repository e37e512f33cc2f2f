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

        /// <summary>An active copy of a prefab object and its components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component c = original as Component;
            GameObject src = c ? c.gameObject : (GameObject)original;
            GameObject copy = new GameObject(src.name) { tag = src.tag };
            copy.SetActive(false);
            foreach (Component k in src.components.Skip(1))
            {
                Component n = (Component)k.MemberwiseClone();
                n.gameObject = copy;
                Behaviour b = n as Behaviour;
                if (b) b.awake = b.live = b.started = false;
                copy.components.Add(n);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return c ? copy.components[src.components.IndexOf(c)] : copy;
        }

        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            if (!go) return;
            Engine.Sleep(go);
            foreach (Behaviour b in Engine.Behaviours(go)) if (b.awake) Engine.Send(b, "OnDestroy");
            foreach (GameObject g in Engine.Tree(go).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(k => k.destroyed = true);
                Engine.objects.Remove(g);
            }
            go.transform.parent = null;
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
            if (value) Engine.Wake(this);
            else Engine.Sleep(this);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(this);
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
                on = value;
                if (value && awake && !live && gameObject.activeInHierarchy) { live = true; Engine.Send(this, "OnEnable"); }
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
        public Vector3 localScale = new Vector3(1, 1, 1);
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

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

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
