// Stand-in for the engine's player loop: the start (or a test) drives frames, scene loads and input through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const int BlankFieldDepth = 3;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDownThisFrame = new HashSet<KeyCode>();
        static string pendingScene;
        static AsyncOperation pendingSceneOperation;

        // Set while the engine creates asset objects (Resources placeholders), which stay outside the scene.
        internal static bool CreatingAsset;

        /// <summary>One engine frame: scene load, Time, Start/Update, coroutines, LateUpdate, end-of-frame destroys.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            LoadPendingScene();
            Time.Advance(deltaTime);
            keysDownThisFrame = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            // FixedUpdate and OnGUI are never sent by this loop, though the engine sends both.
            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                Invoke(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Invoke(b, "Update");

            WWW.AwaitAny(deltaTime);
            StepCoroutines(false);

            foreach (MonoBehaviour b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Invoke(b, "LateUpdate");

            StepCoroutines(true);
            ProcessDestroys();
            keysDownThisFrame = new HashSet<KeyCode>();
        }

        /// <summary>Runs frames until done() is true (checked before each frame); true if it became true.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 6000, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame(deltaTime);
                // socket and HTTP replies arrive on other threads: give them real time to land
                global::System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        /// <summary>What LoadScene/LoadSceneAsync runs for that name; the build index is the registration order.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!sceneBuilders.ContainsKey(name)) sceneOrder.Add(name);
            sceneBuilders[name] = build;
        }

        /// <summary>New empty world: destroys every object, clears the stand-in's state, sets the data path.</summary>
        public static void Reset(string dataPath)
        {
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyGameObject(go);
            sceneObjects.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            sceneOrder.Clear();
            sceneBuilders.Clear();
            keysHeld.Clear();
            keysPressed.Clear();
            keysDownThisFrame.Clear();
            pendingScene = null;
            pendingSceneOperation = null;
            QuitRequested = false;
            Application.Reset(dataPath);
            PlayerPrefs.Reset();
            Resources.Reset();
            Time.Reset();
        }

        /// <summary>Presses or releases a key; GetKeyDown reports the press during the next frame.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && keysHeld.Add(key)) keysPressed.Add(key);
            if (!down) keysHeld.Remove(key);
        }

        /// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause to every active MonoBehaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in LiveBehaviours())
                if (b.isActiveAndEnabled && !b.destroyed) Invoke(b, "OnApplicationPause", paused);
        }

        /// <summary>True once Application.Quit was called (until Reset); the loop's owner stops on it.</summary>
        public static bool QuitRequested { get; private set; }

        internal static void RequestQuit() { QuitRequested = true; }

        internal static bool KeyHeld(KeyCode key) { return keysHeld.Contains(key); }
        internal static bool KeyDown(KeyCode key) { return keysDownThisFrame.Contains(key); }

        // ---- objects ----

        internal static void Register(GameObject go) { sceneObjects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed) yield return go;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sceneObjects.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            }
            return list;
        }

        internal static Component AddComponent(GameObject go, Type type, int depth)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0, depth);
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = go;
            go.components.Add(c);
            FillBlankFields(c, c, depth);
            if (go.activeInHierarchy) Activate(c);
            return c;
        }

        // Awake once, then OnEnable when the component is enabled on an active object.
        static void Activate(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake");
                if (mb.destroyed) return;
            }
            if (mb.isActiveAndEnabled && !mb.enabledState)
            {
                mb.enabledState = true;
                Invoke(mb, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !mb.enabledState) return;
            mb.enabledState = false;
            Invoke(mb, "OnDisable");
        }

        // After SetActive/SetParent: every component below go is woken, enabled or disabled to match its state.
        internal static void RefreshActivation(GameObject go)
        {
            if (go.isAsset || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (active) Activate(c);
                else
                {
                    Deactivate(c);
                    if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) RefreshActivation(child.gameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (b.gameObjectRef == null || b.gameObjectRef.isAsset || b.destroyed) return;
            if (b.isActiveAndEnabled) Activate(b);
            else Deactivate(b);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if ((object)obj == null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            // Destroying a Transform here destroys its whole GameObject; the engine refuses to
            // destroy a Transform and logs an error instead.
            if (obj is GameObject) DestroyGameObject((GameObject)obj);
            else if (obj is Transform) DestroyGameObject(((Transform)obj).gameObject);
            else if (obj is Component)
            {
                Component c = (Component)obj;
                DestroyComponent(c);
                c.gameObjectRef.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            Transform t = go.transform;
            if (t.parentRef != null) t.parentRef.children.Remove(t);
            t.parentRef = null;
            sceneObjects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            Deactivate(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb);
                if (mb.awoken) Invoke(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static bool RequestScene(string name, AsyncOperation operation)
        {
            if (!sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            pendingScene = name;
            pendingSceneOperation = operation;
            return true;
        }

        internal static string SceneName(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < sceneOrder.Count ? sceneOrder[buildIndex] : null;
        }

        // The requested scene replaces every object that was not kept with DontDestroyOnLoad.
        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            AsyncOperation op = pendingSceneOperation;
            pendingScene = null;
            pendingSceneOperation = null;
            foreach (GameObject go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyGameObject(go);
            Time.SceneLoaded();
            try { sceneBuilders[name](); }
            catch (Exception e) { Debug.LogException(e); }
            // An async load is done one frame after the request, because the builder runs in a
            // single call; the engine may spread the load over several frames.
            if (op != null) op.Complete();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == owner) Stop(c);
        }

        static void Stop(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !c.Ready(endOfFrame)) continue;
                c.Step();
                ResumeWaiters(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // A coroutine that yielded a finished one goes on in the same frame.
        static void ResumeWaiters(Coroutine finished)
        {
            if (!finished.done) return;
            foreach (Coroutine w in coroutines.ToArray())
                if (!w.done && w.WaitsFor(finished))
                {
                    w.Step();
                    ResumeWaiters(w);
                }
        }

        // ---- lifecycle messages (private methods found by reflection, cached per type) ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        static MethodInfo FindMessage(Type type, string message, int args)
        {
            Dictionary<string, MethodInfo> methods;
            if (!messageCache.TryGetValue(type, out methods)) messageCache[type] = methods = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            string key = args == 0 ? message : message + "/" + args;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == message && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        // Exceptions are logged and the loop goes on, as in the engine; an IEnumerator Start runs as a coroutine.
        internal static void Invoke(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                // Any message that returns an IEnumerator starts a coroutine here, Awake and
                // Update included; the engine allows this only for Start and a few other messages
                // and reports an error for the rest.
                if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        // Calls methodName (no argument, or the one parameter) on each receiver that has it; true if any had it.
        internal static bool SendMessage(IEnumerable<MonoBehaviour> receivers, string methodName, object parameter)
        {
            bool received = false;
            foreach (MonoBehaviour b in receivers)
            {
                if (b.destroyed) continue;
                if (FindMessage(b.GetType(), methodName, 0) != null)
                {
                    received = true;
                    Invoke(b, methodName);
                }
                else if (FindMessage(b.GetType(), methodName, 1) != null)
                {
                    received = true;
                    Invoke(b, methodName, new object[] { parameter });
                }
            }
            return received;
        }

        internal static void WakeAsset(ScriptableObject so)
        {
            Invoke(so, "Awake");
            Invoke(so, "OnEnable");
        }

        // ---- serialized fields: blank objects where a prefab's data would hold them ----

        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
                        yield return f;
        }

        // The fields of a component, or of a [Serializable] part of one (owner: the component whose object holds the blanks).
        static void FillBlankFields(object c, Component owner, int depth)
        {
            Type stop = c is MonoBehaviour ? typeof(MonoBehaviour) : c is Component ? typeof(Component) : typeof(object);
            foreach (FieldInfo f in SerializedFields(c.GetType(), stop))
            {
                if (f.GetValue(c) != null) continue;
                object blank = BlankValue(f.FieldType, f.Name, owner, f.DeclaringType, depth);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        static object BlankValue(Type type, string name, Component owner, Type declaringType, int depth)
        {
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
                return Array.CreateInstance(type.GetElementType(), 0);
            object art = Resources.Placeholder(type, name);
            if (art != null) return art;
            if (depth >= BlankFieldDepth || type.IsAbstract || type.IsInterface || type == declaringType) return null;
            // A null GameObject or Component field gets a new child object named after the field,
            // up to BlankFieldDepth levels deep; the engine leaves such a field null unless the
            // prefab or scene data sets it.
            if (type == typeof(GameObject)) return NewChild(owner, name);
            if (typeof(Component).IsAssignableFrom(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                GameObject child = NewChild(owner, name);
                return AddComponent(child, type, depth + 1);
            }
            // The engine never leaves a field of one of the game's [Serializable] classes null.
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && !type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object part = Activator.CreateInstance(type);
                FillBlankFields(part, owner, depth + 1);
                return part;
            }
            return null;
        }

        static GameObject NewChild(Component owner, string name)
        {
            GameObject child = new GameObject(name, owner.gameObject.isAsset);
            child.transform.Attach(owner.transform);
            return child;
        }

        // ---- Instantiate: the hierarchy with its components; references inside it point to the copies ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject)
            {
                ScriptableObject copy = ScriptableObject.CreateUnawakened(original.GetType());
                Dictionary<object, object> soMap = new Dictionary<object, object>();
                soMap[original] = copy;
                CopyFields(original, copy, soMap, typeof(ScriptableObject));
                copy.name = original.name + "(Clone)";
                WakeAsset(copy);
                return copy;
            }
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                Type stop = p.Key is MonoBehaviour ? typeof(MonoBehaviour) : (p.Key is Behaviour ? typeof(Behaviour) : typeof(Component));
                CopyFields(p.Key, p.Value, map, stop);
                if (p.Key is Behaviour) ((Behaviour)p.Value).enabledFlag = ((Behaviour)p.Key).enabledFlag;
            }
            root.name = source.name + "(Clone)";
            Transform rt = root.transform, st = source.transform;
            if (parent == null || worldPositionStays)
            {
                rt.localPosition = st.position;
                rt.localRotation = st.rotation;
                rt.localScale = st.lossyScale;
            }
            if (parent != null)
            {
                Vector3 pos = rt.localPosition, scl = rt.localScale;
                Quaternion rot = rt.localRotation;
                rt.Attach(parent);
                if (worldPositionStays)
                {
                    rt.position = pos;
                    rt.rotation = rot;
                    Vector3 ps = parent.lossyScale;
                    rt.localScale = new Vector3(ps.x == 0f ? 0f : scl.x / ps.x, ps.y == 0f ? 0f : scl.y / ps.y, ps.z == 0f ? 0f : scl.z / ps.z);
                }
            }
            RefreshActivation(root);
            return original is GameObject ? (Object)root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, false);
            go.activeSelfFlag = src.activeSelfFlag;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                CloneTree(child.gameObject, map, pairs).transform.Attach(go.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stopAt)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType(), stopAt))
                f.SetValue(dst, Remap(f.GetValue(src), map, 0));
        }

        static object Remap(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            object mapped;
            if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is Array)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Remap(item, map, depth + 1));
                return list;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && !typeof(Delegate).IsAssignableFrom(t))
            {
                // Two references to one object in the original point to one shared copy here; the
                // engine serializes such classes inline, so after Instantiate each field would
                // hold its own separate copy.
                if (map.TryGetValue(value, out mapped)) return mapped;
                object copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                map[value] = copy;
                foreach (FieldInfo f in SerializedFields(t, typeof(object)))
                    f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // An object of a class without [Serializable], or a delegate, is shared with the
            // original by reference; the engine does not serialize such fields, so its clone keeps
            // the value its own initializers give.
            return value;
        }
    }
}
