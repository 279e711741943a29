// Stand-in of the Unity engine (not Unity itself): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, run on plain data by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal readonly int id = Engine.NextId();

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b))
                return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, -1f); }

        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, Time.time + t); }

        /// <summary>
        /// Unlike Unity, this stub keeps a child passed here by marking the root of its hierarchy
        /// as kept. Unity keeps only root objects, or components on root objects, and only warns
        /// for any other object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform transformComponent;
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool keptOnLoad;
        [NonSerialized] internal bool asset;
        [NonSerialized] string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transformComponent = new Transform();
            Attach(transformComponent);
            Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag here. Unity rejects a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || transform.root.gameObject.asset)
                    return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active)
                        return false;
                return true;
            }
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            List<GameObject> subtree = transform.Subtree().Select(t => t.gameObject).ToList();
            List<bool> before = subtree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            for (int i = 0; i < subtree.Count; i++)
            {
                bool now = subtree[i].activeInHierarchy;
                if (now && !before[i])
                    Engine.Activate(subtree[i]);
                else if (!now && before[i])
                    Engine.Deactivate(subtree[i]);
            }
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
                return transform.BecomeRect();
            Component component = (Component)Activator.CreateInstance(componentType);
            Attach(component);
            component.OnAdded();
            if (activeInHierarchy && !Engine.Deferring)
                Engine.Activate(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }

        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }

        // Active objects only; "a/b" walks a path of parents, "/a/b" starts at a root.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            List<string> parts = path.Where(p => p.Length > 0).ToList();
            foreach (GameObject go in Engine.Live())
            {
                Transform t = go.transform;
                int i = parts.Count - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!fromRoot || t == null) && parts.Count > 0)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// No tag list is checked in this stub: a tag that no object carries just gives an empty
        /// array, while Unity throws when the tag is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner == null ? null : owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; else base.name = value; } }

        internal virtual void OnAdded() { }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Vector3 position0;
        [NonSerialized] Quaternion rotation0 = Quaternion.identity;
        [NonSerialized] Vector3 scale0 = Vector3.one;

        public Vector3 localPosition { get { return position0; } set { position0 = value; } }
        public Quaternion localRotation { get { return rotation0; } set { rotation0 = value; } }
        public Vector3 localScale { get { return scale0; } set { scale0 = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? position0 : parentTransform.TransformPoint(position0); }
            set { position0 = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? rotation0 : parentTransform.rotation * rotation0; }
            set { rotation0 = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? scale0 : Vector3.Scale(parentTransform.lossyScale, scale0); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = position0 + rotation0 * Vector3.Scale(scale0, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 local = parentTransform == null ? position : parentTransform.InverseTransformPoint(position);
            Vector3 v = Quaternion.Inverse(rotation0) * (local - position0);
            return new Vector3(Divide(v.x, scale0.x), Divide(v.y, scale0.y), Divide(v.z, scale0.z));
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        // Like Unity, a new parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (value == parentTransform)
                    return;
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                scale0 = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                if (!wasActive && gameObject.activeInHierarchy)
                    foreach (Transform t in Subtree().ToList())
                        Engine.Activate(t.gameObject);
                else if (wasActive && !gameObject.activeInHierarchy)
                    foreach (Transform t in Subtree().ToList())
                        Engine.Deactivate(t.gameObject);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(Vector3 eulers) { rotation0 = rotation0 * Quaternion.Euler(eulers); }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.Subtree())
                    yield return t;
        }

        internal Transform BecomeRect()
        {
            if (this is RectTransform)
                return this;
            RectTransform rect = new RectTransform();
            rect.position0 = position0;
            rect.rotation0 = rotation0;
            rect.scale0 = scale0;
            rect.parentTransform = parentTransform;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            foreach (Transform child in children)
            {
                child.parentTransform = rect;
                rect.children.Add(child);
            }
            rect.owner = owner;
            owner.components[owner.components.IndexOf(this)] = rect;
            owner.transformComponent = rect;
            return rect;
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour && owner != null && owner.activeInHierarchy && !Engine.Deferring)
                {
                    if (value)
                        Engine.Activate(this);
                    else
                        Engine.Disable((MonoBehaviour)this);
                }
            }
        }

        internal void SetEnabledQuietly(bool value) { isEnabled = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enabledSent;
        [NonSerialized] internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Engine.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, Engine.Call(this, methodName, null, false) as IEnumerator);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
                routine.stopped = true;
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }
}
