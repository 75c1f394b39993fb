// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). No engine can be had here: the host program plays the player's part and
// Engine (UnityRuntime.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        // Copies the object's GameObject with its components and children; a component asked for
        // gives back the same component of the copy. Awake and OnEnable run on the copy at once.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.Wake(true);
            if (original is GameObject) return copy;
            return copy.components[source.components.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.destroys.Add(Tuple.Create(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Turning an object off calls no OnDisable on its behaviours, unlike Unity.
            if (active == value) return;
            active = value;
            if (value) Wake(true);
        }

        // Runs Awake once and OnEnable for the behaviours that are now active, in this object and,
        // when deep, in its children; nothing runs while the host is still building a scene.
        internal void Wake(bool deep)
        {
            if (!Running) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Wake(b);
            if (deep) foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake(true);
        }

        bool Running { get { return !Engine.building && !prefab && activeInHierarchy; } }

        void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); }
            if (b.enabled && !destroyed) Engine.Call(b, "OnEnable");
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1)) copy.Attach(c.Copy());
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && Running) Wake(b);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is never read here.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
        }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        // A name or a path such as "Title/Label", among the active objects of the scene.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.Live().FirstOrDefault(go => go.activeInHierarchy && go.transform.Matches(path));
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array in this stub, where Unity throws.
            return Engine.Live().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        /// <summary>
        /// The copy shares every reference field with its source: lists stay the same instances,
        /// and fields that point at objects inside a copied hierarchy still point at the originals,
        /// whereas Unity gives the copy its own data and repoints such fields to the copies.
        /// </summary>
        internal virtual Component Copy() { Component c = (Component)MemberwiseClone(); c.destroyed = false; return c; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // Turning a behaviour off calls no OnDisable, unlike Unity.
                if (value && awoken && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
            }
        }

        internal override Component Copy()
        {
            Behaviour b = (Behaviour)base.Copy();
            b.awoken = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.Start(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.routines) if (c.owner == this && c.name == methodName) c.stopped = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Parent positions are simply added, so parent rotation and scale have no effect,
            // unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// The parents' rotations are not combined in, so this is only the local rotation, unlike
        /// Unity.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        // A child by name or by a path such as "stars/StarSlot01/Star", active or not.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        internal bool Matches(string[] path)
        {
            Transform t = this;
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != path[i]) return false;
                t = t.parentTransform;
            }
            return true;
        }
    }
}
