// Stand-in of the Unity engine (not Unity itself): the world of objects, the messages sent to
// scripts, Invoke and coroutines, Destroy and Instantiate, scene loads and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        static int lastId;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool Deferring;
        internal static int frame;

        internal static int NextId() { return ++lastId; }

        internal static void Register(GameObject go) { objects.Add(go); }

        // Objects in the scene (not prefab assets, not destroyed) that are active in the hierarchy.
        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => g.activeInHierarchy).ToList();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            starting.Clear();
            destroys.Clear();
            sceneNames.Clear();
            builders.Clear();
            activeScene = "";
            pendingScene = null;
            Deferring = false;
            frame = 0;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            string key = type.FullName + ":" + name + ":" + withArgument;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        // Calls the method if the script has it; returns whether it had one.
        internal static bool Message(MonoBehaviour mb, string name, object argument, bool withArgument)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, withArgument);
            if (method == null)
                return false;
            object result = Invoke(mb, method, argument);
            if (result is IEnumerator)
                StartCoroutine(mb, (IEnumerator)result);
            return true;
        }

        internal static object Call(MonoBehaviour mb, string name, object argument, bool withArgument)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, withArgument);
            return method == null ? null : Invoke(mb, method, argument);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo method, object argument)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { argument ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Broadcast(string name)
        {
            // Like Unity, a script enabled during the frame gets no Update or FixedUpdate before its Start.
            foreach (MonoBehaviour mb in Behaviours())
                if (Runs(mb) && (mb.started || !name.EndsWith("Update")))
                    Message(mb, name, null, false);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool withArgument)
        {
            bool received = false;
            if (go.activeInHierarchy)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    received |= !mb.destroyed && Message(mb, name, value, withArgument);
            if (!received)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Trigger messages reach disabled scripts too, as in Unity; mouse messages only enabled ones.
        internal static void SendToScripts(GameObject go, string name, object value, bool withArgument, bool evenDisabled = false)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (Runs(mb) || (evenDisabled && !mb.destroyed && go.activeInHierarchy))
                    Message(mb, name, value, withArgument);
        }

        // ---- activation ----

        internal static void Activate(GameObject go)
        {
            if (Deferring)
                return;
            foreach (Component c in go.components.ToList())
                Activate(c);
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake", null, false);
            }
            if (mb.enabled && !mb.enabledSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enabledSent = true;
                if (!mb.started && !starting.Contains(mb))
                    starting.Add(mb);
                Message(mb, "OnEnable", null, false);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Disable(mb);
                StopCoroutines(mb);
            }
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enabledSent)
                return;
            mb.enabledSent = false;
            Message(mb, "OnDisable", null, false);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.due > Time.time)
                    continue;
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.repeat > 0f)
                    i.due += i.repeat;
                else
                    invokes.Remove(i);
                if (!Message(i.owner, i.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (owner.gameObject != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner))
                c.stopped = true;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frame;
            c.waitFor = null;
            c.waitUntil = -1f;
            c.endOfFrame = false;
            c.custom = null;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            object current = c.routine.Current;
            if (current is WaitForSeconds)
                c.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
            else if (current is WaitForEndOfFrame)
                c.endOfFrame = true;
            else if (current is Coroutine)
                c.waitFor = (Coroutine)current;
            else if (current is CustomYieldInstruction)
                c.custom = (CustomYieldInstruction)current;
            else if (current is IEnumerator)
                c.waitFor = StartCoroutine(c.owner, (IEnumerator)current);
        }

        static bool Alive(Coroutine c)
        {
            if (c.done || c.stopped || c.owner.destroyed || (c.owner.gameObject != null && !c.owner.gameObject.activeInHierarchy))
            {
                c.done = true;
                coroutines.Remove(c);
                return false;
            }
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!Alive(c) || c.endOfFrame != endOfFrame || (c.frame == frame && !endOfFrame))
                    continue;
                if (c.waitUntil > Time.time || (c.waitFor != null && !c.waitFor.done) || (c.custom != null && c.custom.keepWaiting))
                    continue;
                Advance(c);
                Alive(c);
            }
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float due)
        {
            if (!Object.Dead(obj))
                destroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        static void RunDestroys(bool all)
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (all || d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj))
                return;
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            // Destroying a Transform destroys its whole object in this stub, whereas Unity refuses
            // to destroy a Transform and logs an error.
            if (component is Transform)
                go = component.gameObject;
            if (go == null)
            {
                if (component != null)
                {
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                }
                else
                    obj.destroyed = true;
                return;
            }
            List<GameObject> subtree = go.transform.Subtree().Select(t => t.gameObject).ToList();
            foreach (GameObject g in subtree)
                if (g.activeInHierarchy)
                    Deactivate(g);
            foreach (GameObject g in subtree)
                foreach (Component c in g.components.ToList())
                    DestroyComponent(c);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (GameObject g in subtree)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Disable(mb);
                if (mb.awoken)
                    Message(mb, "OnDestroy", null, false);
                StopCoroutines(mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- Instantiate ----

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            if (!Deferring)
                foreach (Transform t in clone.transform.Subtree().ToList())
                    if (t.gameObject.activeInHierarchy)
                        Activate(t.gameObject);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(source.name);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.tag = source.tag;
            clone.active = source.active;
            if (source.transform is RectTransform)
                clone.transform.BecomeRect();
            map[source.transform] = clone.transform;
            if (parent != null)
            {
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        // Scripts keep their public fields, engine components all their state; references into
        // the copied tree point at the copy.
        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField are skipped. A field holding a plain
                    // class instance or a dictionary ends up referring to the same object as the
                    // original. Unity copies SerializeField private fields and gives each clone
                    // its own copy of serializable class instances.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!engine && !f.IsPublic))
                        continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
                Behaviour b = source as Behaviour;
                if (t == typeof(Behaviour))
                    ((Behaviour)target).SetEnabledQuietly(b.enabled);
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Material)
                return ((Material)value).Copy();
            if (value != null && !(value is string) && map.TryGetValue(value, out mapped))
                return mapped;
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Remap(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    list.Add(Remap(item, map));
                return list;
            }
            return value;
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.asset).ToList())
                DestroyNow(root);
            if (!sceneNames.Contains(name))
                sceneNames.Add(name);
            activeScene = name;
            Action build;
            Deferring = true;
            try
            {
                if (builders.TryGetValue(name, out build))
                    build();
            }
            finally
            {
                Deferring = false;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
                foreach (Transform t in go.transform.Subtree().ToList())
                    if (t.gameObject.activeInHierarchy)
                        Activate(t.gameObject);
            UnityHost.OnSceneLoaded(name);
            foreach (MonoBehaviour mb in Behaviours())
                if (Runs(mb))
                    Message(mb, "OnLevelWasLoaded", sceneNames.IndexOf(name), true);
        }

        // ---- the frame ----

        // Like Unity, scripts start in the order they were enabled (a script added at run time before
        // another is switched on starts first).
        static void RunStarts()
        {
            foreach (MonoBehaviour mb in starting.ToList())
            {
                if (mb.started || mb.destroyed)
                    starting.Remove(mb);
                else if (Runs(mb) && mb.awoken)
                {
                    starting.Remove(mb);
                    mb.started = true;
                    Message(mb, "Start", null, false);
                }
            }
        }

        internal static void Frame()
        {
            frame++;
            Time.Advance();
            RunStarts();
            Input.Dispatch();
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame while time runs. Unity
            // runs them zero or more times a frame to follow the fixed timestep.
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step();
            }
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            // OnGUI is sent once a frame in this stub. Unity calls it several times a frame, once
            // for each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            RunCoroutines(true);
            RunDestroys(false);
            destroys.RemoveAll(d => Object.Dead(d.Key));
            if (pendingScene != null)
                LoadSceneNow(pendingScene);
            Input.EndFrame();
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
                DestroyNow(go);
            RunDestroys(true);
        }
    }
}
