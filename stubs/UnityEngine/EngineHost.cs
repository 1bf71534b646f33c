// Stand-in for the engine (Unity 4 API, headless): the loop on a simulated clock, the scene
// registry, messages by name, coroutines, Invoke, Destroy, Instantiate and level loading.
// Members marked "Host's part" are not the engine's API: the player and the tests drive the
// engine through them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const double Epsilon = 1e-6;
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public float Rate;
        }

        private class DestroyEntry
        {
            public Object Target;
            public double Time;
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        private static readonly List<DestroyEntry> _destroys = new List<DestroyEntry>();
        private static readonly Dictionary<string, Action> _levels = new Dictionary<string, Action>();
        private static readonly List<string> _levelOrder = new List<string>();
        private static readonly Dictionary<string, Func<GameObject>> _prefabBuilders = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static readonly object Skip = new object();

        private static int _assetDepth;
        private static int _deferDepth;
        private static bool _inFrame;
        private static string _pendingLevel;
        private static int _order;
        private static GameObject _pressed;
        private static Vector3 _pointerWorld;

        internal static double _time;
        internal static int _frame;

        #region Host's part

        static EngineHost()
        {
            // The clock moves by exactly this step each frame; in Unity deltaTime follows the real
            // frame time.
            FixedStep = 0.02f;
            Log = new List<string>();
            OpenedUrls = new List<string>();
        }

        // Host's part: seconds per frame; Time.deltaTime equals it.
        public static float FixedStep { get; private set; }

        // Host's part: every Debug.Log* line.
        public static List<string> Log { get; private set; }

        // Host's part: what Application.OpenURL / Application.Quit were asked.
        public static List<string> OpenedUrls { get; private set; }

        public static bool QuitRequested { get; set; }

        // Host's part: a fresh start (objects gone with OnDisable, clock 0, input and records
        // cleared, PlayerPrefs read from the folder). Level and prefab registrations are kept.
        public static void Reset(string persistentDataPath)
        {
            foreach (var go in _objects.ToArray())
            {
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb._enableSent)
                    {
                        mb._enableSent = false;
                        Send(mb, "OnDisable");
                    }
                }
            }
            foreach (var go in _objects.ToArray())
            {
                MarkDestroyed(go);
            }
            _objects.Clear();
            _behaviours.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            _prefabs.Clear();
            _pendingLevel = null;
            _inFrame = false;
            _deferDepth = 0;
            _assetDepth = 0;
            _time = 0;
            _frame = 0;
            _pressed = null;
            Input.Clear();
            Log.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            NotificationServices.Clear();
            Application.loadedLevelName = string.Empty;
            Application.persistentDataPath = persistentDataPath;
            Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Reload();
        }

        // Host's part: Application.LoadLevel(levelName) runs build to create the level.
        public static void RegisterLevel(string levelName, Action build)
        {
            if (!_levels.ContainsKey(levelName))
            {
                _levelOrder.Add(levelName);
            }
            _levels[levelName] = build;
        }

        // Host's part: Resources.Load(path) returns the prefab built once, outside the scene.
        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build)
        {
            _prefabBuilders[resourcesPath] = build;
            _prefabs.Remove(resourcesPath);
        }

        // Host's part: one frame.
        public static void Step()
        {
            _inFrame = true;
            _frame++;
            try
            {
                Input.BeginFrame();
                // Step sends OnMouseDrag as its only pointer message; Unity also sends
                // OnMouseEnter, OnMouseOver and OnMouseExit from the pointer's position.
                if (Input._held && !Input._downNow && IsClickable(_pressed))
                {
                    SendToAll(_pressed, "OnMouseDrag");
                }
                RunStarts();
                // Step sends Start and Update but not FixedUpdate or LateUpdate, which Unity calls
                // every frame.
                foreach (var mb in _behaviours.ToArray())
                {
                    if (IsUpdating(mb))
                    {
                        Send(mb, "Update");
                    }
                }
                RunInvokes();
                RunCoroutines();
                RunDestroys();
                if (_pendingLevel != null)
                {
                    var level = _pendingLevel;
                    _pendingLevel = null;
                    DoLoadLevel(level);
                }
            }
            finally
            {
                _inFrame = false;
                _time += FixedStep;
            }
        }

        // Host's part: Step until the clock has advanced by seconds.
        public static void RunFor(float seconds)
        {
            var end = _time + seconds;
            while (_time < end - Epsilon)
            {
                Step();
            }
        }

        // Host's part: finger down on target; OnMouseDown if its Collider is enabled.
        public static void Press(GameObject target)
        {
            // The target is given, not hit-tested: Unity picks the object under the pointer with a
            // raycast, so a collider in front of target would take the press there but changes
            // nothing here.
            if (Input._held)
            {
                Release();
            }
            _pressed = target;
            SetPointer(target.transform.position);
            Input._held = true;
            Input._pendingDown = true;
            if (IsClickable(target))
            {
                SendToAll(target, "OnMouseDown");
            }
        }

        // Host's part: moves the held finger (world position).
        public static void MoveTo(Vector3 worldPosition)
        {
            SetPointer(worldPosition);
        }

        // Host's part: finger up; OnMouseUp, then OnMouseUpAsButton if still over the collider.
        public static void Release()
        {
            if (!Input._held)
            {
                return;
            }
            Input._held = false;
            var target = _pressed;
            _pressed = null;
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            SendToAll(target, "OnMouseUp");
            if (IsClickable(target) && IsPointerOver(target))
            {
                SendToAll(target, "OnMouseUpAsButton");
            }
        }

        // Host's part: Press, Step, Release, Step.
        public static void Tap(GameObject target)
        {
            Press(target);
            Step();
            Release();
            Step();
        }

        // Host's part: Press, move in a line over seconds (a Step per frame), Release, Step.
        public static void Drag(GameObject target, Vector3 worldTo, float seconds)
        {
            var from = target.transform.position;
            Press(target);
            Step();
            int frames = Math.Max(1, (int)Math.Round(seconds / FixedStep));
            for (int i = 1; i <= frames; i++)
            {
                MoveTo(Vector3.Lerp(from, worldTo, (float)i / frames));
                Step();
            }
            Release();
            Step();
        }

        // Host's part: Input.GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            Input._pendingKeys.Add(key);
        }

        // Host's part: the application goes to (true) or comes back from (false) the background.
        public static void Pause(bool paused)
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (!mb._destroyed && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        #endregion

        #region Scene registry

        internal static bool BuildingAsset
        {
            get { return _assetDepth > 0; }
        }

        internal static void Register(GameObject go)
        {
            if (!go._isAsset)
            {
                _objects.Add(go);
            }
        }

        internal static GameObject[] SceneObjects()
        {
            return _objects.ToArray();
        }

        internal static Component CreateComponent(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            c._order = ++_order;
            go._components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null && !go._isAsset)
            {
                _behaviours.Add(mb);
            }
            return c;
        }

        internal static GameObject GetPrefab(string path)
        {
            GameObject prefab;
            if (_prefabs.TryGetValue(path, out prefab))
            {
                return prefab;
            }
            Func<GameObject> build;
            if (!_prefabBuilders.TryGetValue(path, out build))
            {
                return null;
            }
            _assetDepth++;
            try
            {
                prefab = build();
            }
            finally
            {
                _assetDepth--;
            }
            _prefabs[path] = prefab;
            return prefab;
        }

        private static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t._children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t._children[i]);
                }
            }
            return list;
        }

        #endregion

        #region Life cycle

        // Sends Awake/OnEnable or OnDisable to the subtree's behaviours whose state changed.
        internal static void RefreshActivation(GameObject root)
        {
            if (_deferDepth > 0 || root._isAsset || root._destroyed)
            {
                return;
            }
            foreach (var go in Subtree(root))
            {
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb._destroyed)
                    {
                        continue;
                    }
                    if (go.activeInHierarchy)
                    {
                        if (!mb._awakened)
                        {
                            mb._awakened = true;
                            Send(mb, "Awake");
                        }
                        if (mb.enabled && !mb._enableSent && go.activeInHierarchy && !mb._destroyed)
                        {
                            mb._enableSent = true;
                            Send(mb, "OnEnable");
                        }
                    }
                    else
                    {
                        StopCoroutines(mb, null);
                        if (mb._enableSent)
                        {
                            mb._enableSent = false;
                            Send(mb, "OnDisable");
                        }
                    }
                }
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || _deferDepth > 0 || !mb.gameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.enabled && !mb._enableSent)
            {
                if (!mb._awakened)
                {
                    mb._awakened = true;
                    Send(mb, "Awake");
                }
                mb._enableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb._enableSent)
            {
                mb._enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        private static bool IsUpdating(MonoBehaviour mb)
        {
            return mb._started && !mb._destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static void RunStarts()
        {
            foreach (var mb in _behaviours.ToArray())
            {
                if (mb._started || mb._destroyed || !mb._awakened || !mb.enabled || !mb.gameObject.activeInHierarchy)
                {
                    continue;
                }
                mb._started = true;
                var routine = Send(mb, "Start") as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(mb, routine);
                }
            }
        }

        #endregion

        #region Messages

        private static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                _methods[type] = byName;
            }
            var key = name + "/" + argCount;
            MethodInfo found;
            if (byName.TryGetValue(key, out found))
            {
                return found;
            }
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            }
            byName[key] = found;
            return found;
        }

        // Calls the named method if the behaviour has one; exceptions are logged as the engine does.
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var method = FindMethod(mb.GetType(), name, args.Length);
            if (method == null)
            {
                return null;
            }
            return Call(mb, method, args);
        }

        private static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // SendMessage: a method taking the value, or one taking nothing.
        internal static void SendValue(MonoBehaviour mb, string name, object value)
        {
            var method = FindMethod(mb.GetType(), name, 1);
            if (method != null)
            {
                Call(mb, method, new[] { value });
                return;
            }
            method = FindMethod(mb.GetType(), name, 0);
            if (method != null)
            {
                Call(mb, method, new object[0]);
            }
        }

        private static void SendToAll(GameObject go, string name)
        {
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (!mb._destroyed)
                {
                    Send(mb, name);
                }
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (owner._destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine();
            c._owner = owner;
            c._root = routine;
            c._stack.Add(routine);
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Finish(Coroutine c)
        {
            c._done = true;
            _coroutines.Remove(c);
        }

        // Runs the coroutine until it waits (or ends).
        private static void Advance(Coroutine c)
        {
            while (!c._done)
            {
                var top = c._stack[c._stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c._done)
                {
                    return;
                }
                if (!moved)
                {
                    c._stack.RemoveAt(c._stack.Count - 1);
                    if (c._stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null)
                {
                    c._stack.Add(nested);
                    continue;
                }
                var other = current as Coroutine;
                if (other != null && !other._done)
                {
                    c._waitFor = other;
                    return;
                }
                var wait = current as WaitForSeconds;
                // Any yielded object other than a nested IEnumerator, a running Coroutine or
                // WaitForSeconds waits one frame, so WaitForEndOfFrame resumes in the next frame
                // here rather than at the end of the current one as in Unity.
                c._resumeTime = wait != null ? _time + wait._seconds : 0;
                c._resumeFrame = _frame + 1;
                return;
            }
        }

        private static void RunCoroutines()
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (c._done)
                {
                    continue;
                }
                if (c._owner._destroyed)
                {
                    Finish(c);
                    continue;
                }
                if (c._waitFor != null)
                {
                    if (!c._waitFor._done)
                    {
                        continue;
                    }
                    c._waitFor = null;
                    Advance(c);
                }
                else if (_frame >= c._resumeFrame && _time >= c._resumeTime - Epsilon)
                {
                    Advance(c);
                }
            }
        }

        // key: null = all of the owner's, or an IEnumerator.
        internal static void StopCoroutines(MonoBehaviour owner, object key)
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (!ReferenceEquals(c._owner, owner))
                {
                    continue;
                }
                if (key == null || ReferenceEquals(c._root, key) || c._stack.Contains(key))
                {
                    Finish(c);
                }
            }
        }

        #endregion

        #region Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            var entry = new InvokeEntry();
            entry.Owner = owner;
            entry.Method = method;
            entry.Time = _time + delay;
            entry.Rate = rate;
            _invokes.Add(entry);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(e => ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (var e in _invokes.ToArray())
            {
                if (!_invokes.Contains(e))
                {
                    continue;
                }
                if (e.Owner._destroyed)
                {
                    _invokes.Remove(e);
                    continue;
                }
                if (e.Time > _time + Epsilon)
                {
                    continue;
                }
                if (e.Rate < 0)
                {
                    _invokes.Remove(e);
                }
                else
                {
                    e.Time += e.Rate > 0 ? e.Rate : FixedStep;
                }
                var method = FindMethod(e.Owner.GetType(), e.Method, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Call(e.Owner, method, new object[0]);
            }
        }

        #endregion

        #region Destroy

        internal static void QueueDestroy(Object obj, float delay)
        {
            var entry = new DestroyEntry();
            entry.Target = obj;
            entry.Time = _time + delay;
            _destroys.Add(entry);
        }

        private static void RunDestroys()
        {
            foreach (var e in _destroys.ToArray())
            {
                if (e.Time <= _time + Epsilon)
                {
                    _destroys.Remove(e);
                    DestroyNow(e.Target, false);
                }
            }
        }

        internal static void DestroyNow(Object obj, bool immediate)
        {
            if (obj._destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                var tree = Subtree(go);
                foreach (var node in tree)
                {
                    foreach (var mb in node._components.OfType<MonoBehaviour>().ToArray())
                    {
                        DisableForDestroy(mb);
                    }
                }
                foreach (var node in tree)
                {
                    foreach (var mb in node._components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (mb._awakened && !mb._destroyed)
                        {
                            mb._awakened = false;
                            Send(mb, "OnDestroy");
                        }
                    }
                }
                if (go.transform._parent != null)
                {
                    go.transform._parent._children.Remove(go.transform);
                    go.transform._parent = null;
                }
                foreach (var node in tree)
                {
                    MarkDestroyed(node);
                }
            }
            else if (component != null)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                var mb = component as MonoBehaviour;
                if (mb != null)
                {
                    DisableForDestroy(mb);
                    if (mb._awakened)
                    {
                        Send(mb, "OnDestroy");
                    }
                    Forget(mb);
                }
                if (component.gameObject != null)
                {
                    component.gameObject._components.Remove(component);
                }
                component._destroyed = true;
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DisableForDestroy(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            if (mb._enableSent)
            {
                mb._enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        private static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, null);
            CancelInvokes(mb, null);
            _behaviours.Remove(mb);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go._components)
            {
                var mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Forget(mb);
                }
                c._destroyed = true;
            }
            go._destroyed = true;
            _objects.Remove(go);
        }

        #endregion

        #region Levels

        internal static void LoadLevel(string name)
        {
            if (!_levels.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (_inFrame)
            {
                _pendingLevel = name;
            }
            else
            {
                DoLoadLevel(name);
            }
        }

        private static void DoLoadLevel(string name)
        {
            foreach (var go in _objects.ToArray())
            {
                if (!go._destroyed && go.transform._parent == null && !go._dontDestroyOnLoad)
                {
                    DestroyNow(go, true);
                }
            }
            // OnLevelWasLoaded gets the level's position in RegisterLevel order, where Unity
            // passes its index in the build settings.
            int index = _levelOrder.IndexOf(name);
            Application.loadedLevelName = name;
            _deferDepth++;
            try
            {
                _levels[name]();
            }
            finally
            {
                _deferDepth--;
            }
            foreach (var go in _objects.ToArray())
            {
                if (go.transform._parent == null)
                {
                    RefreshActivation(go);
                }
            }
            foreach (var mb in _behaviours.ToArray())
            {
                if (!mb._destroyed && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "OnLevelWasLoaded", index);
                }
            }
        }

        #endregion

        #region Instantiate

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var component = original as Component;
            var source = component != null ? component.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<Component>();
            GameObject root;
            _deferDepth++;
            try
            {
                root = CopyTree(source, map, pairs);
                foreach (var src in pairs)
                {
                    CopyFields(src, map[src], map, 0);
                }
                root.name = source.name + "(Clone)";
                root.transform.position = position.HasValue ? position.Value : source.transform.position;
                root.transform.rotation = rotation.HasValue ? rotation.Value : source.transform.rotation;
            }
            finally
            {
                _deferDepth--;
            }
            RefreshActivation(root);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> pairs)
        {
            var copy = new GameObject(source.name);
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source._components)
            {
                if (c is Transform || c._destroyed)
                {
                    continue;
                }
                map[c] = CreateComponent(c.GetType(), copy);
                pairs.Add(c);
            }
            foreach (var child in source.transform._children)
            {
                var childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform._parent = copy.transform;
                copy.transform._children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies what the engine would serialize: public or [SerializeField] fields (every field
        // of the stand-ins' own types), with references inside the copied tree remapped.
        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            bool isComponent = src is Component;
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool ownType = t.Assembly == typeof(EngineHost).Assembly;
                foreach (var f in t.GetFields(Declared))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!(ownType && isComponent) && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
                    {
                        continue;
                    }
                    var value = CloneValue(f.GetValue(src), map, depth, ownType && isComponent);
                    if (value != Skip)
                    {
                        f.SetValue(dst, value);
                    }
                }
            }
        }

        private static object CloneValue(object value, Dictionary<object, object> map, int depth, bool shareOthers)
        {
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            var type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    var item = CloneValue(array.GetValue(i), map, depth, shareOthers);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    var cloned = CloneValue(item, map, depth, shareOthers);
                    list.Add(cloned == Skip ? null : cloned);
                }
                return list;
            }
            if (type.IsSerializable && depth < 7 && !(value is Delegate))
            {
                // A serializable object reached twice maps to one shared copy, and a null field
                // stays null; Unity's serializer copies each reference separately and fills a null
                // serializable class field with a new instance.
                if (map.TryGetValue(value, out mapped))
                {
                    return mapped;
                }
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return shareOthers ? value : Skip;
        }

        #endregion

        #region Input

        private static void SetPointer(Vector3 world)
        {
            _pointerWorld = world;
            var cam = Camera.main;
            Input._pointer = cam != null ? cam.WorldToScreenPoint(world) : new Vector3(world.x, world.y, 0f);
        }

        private static bool IsClickable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            var collider = go.GetComponent<Collider>();
            return collider != null && collider.enabled;
        }

        private static bool IsPointerOver(GameObject go)
        {
            // Only a BoxCollider is tested, in x and y with z ignored; any other collider counts
            // as under the pointer, whereas Unity raycasts against the collider's actual shape.
            var box = go.GetComponent<Collider>() as BoxCollider;
            if (box == null)
            {
                return true;
            }
            var local = go.transform.InverseTransformPoint(_pointerWorld) - box.center;
            return Math.Abs(local.x) <= box.size.x / 2 + 1e-4f && Math.Abs(local.y) <= box.size.y / 2 + 1e-4f;
        }

        #endregion
    }
}
