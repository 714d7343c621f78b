// Stand-in for the Unity engine (UnityEngine): the frame loop, life cycle, scenes, and the host's entries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// What the engine does around the scripts. The host's entries are Frame, Reset, PressKey,
    /// SetAcceleration and SceneBuilt; the rest is internal.
    /// </summary>
    public static class Host
    {
        /// <summary>Raised with the scene's name after a load, so the host builds that scene's objects.</summary>
        public static event Action<string> SceneBuilt;

        static List<GameObject> sceneObjects = new List<GameObject>();
        static List<Object> pendingDestroy = new List<Object>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        static List<AsyncOperation> loads = new List<AsyncOperation>();
        static string pendingScene;
        static int building;
        static int frameCount;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        class Invocation { public MonoBehaviour target; public string method; public float time; public int frame; }

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; }

        /// <summary>Runs one frame of dt seconds: Start, Update, invokes, coroutines, tweens, LateUpdate, then the end of frame.</summary>
        public static void Frame(float dt)
        {
            frameCount++;
            Time.unscaledDeltaTime = dt;
            // Any dt is taken as given here, whereas Unity caps Time.deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Input.NextFrame();
            foreach (Component c in Running())
            {
                if (c.started || !Runs(c)) continue;
                c.started = true;
                // A Start that returns IEnumerator is called here, but the iterator it returns is
                // dropped, so its body never runs; Unity runs such a Start as a coroutine.
                CallSafe(c, "Start");
            }
            foreach (Component c in Running()) if (c.started && Runs(c)) CallSafe(c, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.frame == frameCount) continue;
                inv.time -= Time.deltaTime;
                if (inv.time > 0) continue;
                invokes.Remove(inv);
                if (inv.target) CallSafe(inv.target, inv.method);
            }
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frameCount && !(r.body.Current is AsyncOperation op && !op.isDone)) Step(r);
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            foreach (Component c in Running()) if (c.started && Runs(c)) CallSafe(c, "LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            foreach (AsyncOperation op in loads.ToArray())
            {
                // An async load always finishes at the end of the frame after its request, with
                // progress 0.9 in between, whatever the scene; in Unity the time depends on the
                // load.
                if (op.frame == frameCount) { op.progress = 0.9f; continue; }
                loads.Remove(op);
                LoadNow(op.sceneName);
                op.progress = 1;
                op.isDone = true;
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        /// <summary>Empties the scene (kept objects too), the queues, time, input, saved prefs, resources and the packages' state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in sceneObjects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            sceneObjects.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            loads.Clear();
            pendingScene = null;
            SceneBuilt = null;
            frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Input.Clear();
            // A fixed width here; no real screen is read, unlike Unity's Screen.width.
            Screen.width = 1280;
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            Resources.Clear();
            DG.Tweening.DOTween.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
            ETCInput.Clear();
            ZallalinSDK.Clear();
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        internal static AsyncOperation RequestLoadAsync(string scene)
        {
            AsyncOperation op = new AsyncOperation { sceneName = scene, frame = frameCount };
            loads.Add(op);
            return op;
        }

        static void LoadNow(string scene)
        {
            foreach (GameObject g in sceneObjects.ToArray())
                if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            Application.loadedLevelName = scene;
            if (SceneBuilt != null) SceneBuilt(scene);
        }

        // ---- objects

        internal static void Register(GameObject g)
        {
            if (building > 0) return;
            g.inScene = true;
            sceneObjects.Add(g);
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject g in sceneObjects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static List<Component> Running()
        {
            return sceneObjects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).ToList();
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (immediate) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g == null)
            {
                Component c = (Component)obj;
                Retire(c);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Component c in g.components.ToArray()) Retire(c);
            g.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            sceneObjects.Remove(g);
        }

        static void Retire(Component c)
        {
            if (c.enableCalled) { c.enableCalled = false; CallSafe(c, "OnDisable"); }
            if (c.awoken) CallSafe(c, "OnDestroy");
            c.destroyed = true;
        }

        // ---- life cycle

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                CallSafe(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.enableCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enableCalled = true;
                CallSafe(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject g, bool active)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (active) Wake(c);
                else if (c.enableCalled) { c.enableCalled = false; CallSafe(c, "OnDisable"); }
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            b.enableCalled = value;
            CallSafe(b, value ? "OnEnable" : "OnDisable");
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, time = time, frame = frameCount });
        }

        internal static void AddCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frameCount;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) routines.Remove(r);
        }

        /// <summary>The most derived method of that name, private ones too; withValue prefers a one-parameter one.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            string key = type.FullName + ":" + name + ":" + withValue;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Skip(1).All(p => p.HasDefaultValue))
                    .OrderBy(m => withValue == (m.GetParameters().Length == 0));
                found = candidates.FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        internal static void Call(MethodInfo method, object target, object[] args)
        {
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>As the engine does, an exception in a message it sends is logged and the frame goes on.</summary>
        static void CallSafe(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, false);
            if (m == null || m.GetParameters().Length > 0) return;
            try { Call(m, c, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        // ---- copies

        internal static Object Instantiate(Object original)
        {
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = Clone(source, null, map); }
            finally { building--; }
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            foreach (Object o in map.Keys.ToArray())
                if (o is GameObject) Register((GameObject)map[o]);
            if (copy.activeSelf) Activate(copy, true);
            return map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.activeSelfFlag = source.activeSelfFlag;
            if (parent != null) g.transform.SetParent(parent);
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Public and [SerializeField] fields, as the engine serializes them (no delegates, nothing read-only).</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            Events.UnityEventBase e = value as Events.UnityEventBase;
            if (e != null)
            {
                var copy = (Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                foreach (var call in e.calls)
                    copy.calls.Add(new Events.PersistentCall { target = (GameObject)CopyValue(call.target, map), method = call.method, arg = call.arg });
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            // A field of a class without [Serializable], such as a dictionary, ends up shared by
            // the original and the copy here; Unity does not serialize such a field, so the copy
            // keeps the value its own constructor gave it.
            return value;
        }

        /// <summary>Builds objects that stay out of the scene (prefabs) while body runs.</summary>
        internal static T BuildDormant<T>(Func<T> body)
        {
            building++;
            try { return body(); }
            finally { building--; }
        }
    }
}
