// Stand-in for the Unity engine (UnityEngine.dll): the player loop. EngineHost is the small
// public entry a host program needs (load a scene, advance a frame, set the input); the rest is
// the engine's own work: messages called by name, Invoke, coroutines, Instantiate, Destroy,
// rigidbody motion and contacts, Time, Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static double now;
        internal static int frame;

        /// <summary>Exceptions thrown by scripts; like Unity, they are printed and the loop goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>All objects of the scene, active or not.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.isAsset);

        /// <summary>Empties the scene and the engine state, as a fresh start of the player: earlier objects are gone.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); Exceptions.Clear();
            Physics.contacts.Clear();
            now = 0; frame = 0; loading = false;
            Time.deltaTime = 0f;
            Input.touch = null; Input.down = Input.up = false; Input.key = KeyCode.None;
            global::IronSource.Agent.Reset();
        }

        /// <summary>Objects made until EndLoad are woken together, after their fields are set, as a scene load does.</summary>
        public static void BeginLoad() => loading = true;

        public static void EndLoad()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        /// <summary>Makes the object a prefab asset: outside the scene, only copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        public static void TouchDown(float x, float y)
        {
            Input.touch = new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) };
            Input.mouse = new Vector3(x, y, 0f);
            Input.down = true;
        }

        public static void TouchDrag(float x, float y)
        {
            if (Input.touch == null) return;
            Input.touch = new Touch { phase = TouchPhase.Moved, position = new Vector2(x, y) };
            Input.mouse = new Vector3(x, y, 0f);
        }

        public static void TouchUp()
        {
            if (Input.touch == null) return;
            Input.touch = new Touch { phase = TouchPhase.Ended, position = Input.touch.Value.position };
            Input.up = true;
        }

        /// <summary>
        /// Holds one key for one Step: a second call before Step replaces the first. Unity reports
        /// every key pressed in a frame.
        /// </summary>
        public static void PressKey(KeyCode key) => Input.key = key;

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float dt)
        {
            frame++;
            now += dt;
            Time.deltaTime = dt;
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
            // Physics moves once per frame by this frame's dt, and no FixedUpdate is sent. Unity
            // runs physics and FixedUpdate on a fixed timestep, zero or more times a frame. No
            // LateUpdate is sent either, while Unity sends it after every Update.
            Physics.Step(dt);
            foreach (MonoBehaviour b in LiveBehaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            RunInvokes();
            RunCoroutines();
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>One GUI and gizmo pass.</summary>
        public static void DrawScreen()
        {
            // Each pass calls OnGUI once and OnDrawGizmos in every build. Unity calls OnGUI
            // several times a frame, once per GUI event such as layout and repaint, and calls
            // OnDrawGizmos only in the editor.
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                Send(b, "OnGUI");
                Send(b, "OnDrawGizmos");
            }
        }

        /// <summary>Sends a message to every active script, as the player does for OnApplicationPause.</summary>
        public static void SendToAll(string methodName, object value)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
                if (b.gameObject.activeInHierarchy) Send(b, methodName, value);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) list.AddRange(go.GetComponents<MonoBehaviour>());
            return list;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string methodName, int argCount)
        {
            if (methods.TryGetValue((type, methodName), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == methodName).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? candidates.FirstOrDefault();
            }
            methods[(type, methodName)] = found;
            return found;
        }

        /// <summary>Calls a script's method by name, private ones too, as Unity calls its messages.</summary>
        public static bool Send(Component target, string methodName, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), methodName, args.Length);
            if (m == null || !(target is MonoBehaviour)) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object a = i < args.Length ? args[i] : null;
                call[i] = a is IConvertible && !ps[i].ParameterType.IsInstanceOfType(a) && !ps[i].ParameterType.IsEnum
                    ? Convert.ChangeType(a, ps[i].ParameterType) : a;
            }
            try
            {
                m.Invoke(target, call);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---- activation ----

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool active = go.activeInHierarchy;
            if (was == active) return;
            if (active) Activate(go);
            else Deactivate(go);
        }

        internal static void Wake(Component c)
        {
            if (loading) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        static void Activate(GameObject go)
        {
            if (loading) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.destroyed) Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (go.activeInHierarchy && child.gameObject.activeSelf) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == go) c.done = true;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            loading = wasLoading;
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParentLocal(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (!source.activeSelf) go.SetActive(false);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = c.CloneShallow();
                copy.awoken = copy.started = false;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (d.Value > now + 1e-6) continue;
                destroys.Remove(d);
                if (d.Key is GameObject go) DestroyObject(go);
                else if (d.Key is Component c && !c.destroyed) DestroyComponent(c);
            }
        }

        /// <summary>
        /// Only OnDisable is sent, through Deactivate; OnDestroy never is. Unity calls OnDestroy on
        /// each script of a destroyed object that had been active.
        /// </summary>
        static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            // No OnDestroy is sent here either, unlike Unity when a single script that had been
            // active is destroyed.
            if (c is MonoBehaviour b && b.awoken && b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // ---- Invoke and coroutines ----

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double time;
            public float rate;
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay, float rate) =>
            invokes.Add(new Invocation { owner = b, method = method, time = now + delay, rate = rate });

        internal static void CancelInvoke(MonoBehaviour b, string method) =>
            invokes.RemoveAll(i => i.owner == (object)b && i.method == method);

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > now + 1e-6 || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.time += i.rate;
                else invokes.Remove(i);
                if (i.owner.destroyed) invokes.Remove(i);
                else Send(i.owner, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            // Any yielded value other than WaitForSeconds or a Coroutine waits one frame here, as
            // null does. Unity gives WaitForEndOfFrame, WaitForFixedUpdate and others their own
            // timing.
            c.resumeAt = now + (y is WaitForSeconds w ? w.seconds : 0f);
            c.waitFor = y as Coroutine;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (c.resumeAt > now + 1e-6 || c.lastFrame == frame) continue;
                Advance(c);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This equals deltaTime because there is no Time.timeScale here. In Unity it differs from
        /// deltaTime whenever the time scale is not 1.
        /// </summary>
        public static float unscaledDeltaTime => deltaTime;
        public static float time => (float)EngineHost.now;
    }

    /// <summary>
    /// The size is fixed at 1920 by 1080 whatever the host. Unity reports the current window or
    /// device resolution.
    /// </summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, A = 97 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One finger; like Unity on a phone, it also moves the mouse and presses button 0.</summary>
    public static class Input
    {
        internal static Touch? touch;
        internal static Vector3 mouse;
        internal static bool down, up;
        internal static KeyCode key;

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch[] touches => touch == null ? new Touch[0] : new[] { touch.Value };
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;

        internal static void EndFrame()
        {
            down = up = false;
            key = KeyCode.None;
            if (touch == null) return;
            Touch t = touch.Value;
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touch = null;
            else touch = new Touch { phase = TouchPhase.Stationary, position = t.position };
        }
    }
}
