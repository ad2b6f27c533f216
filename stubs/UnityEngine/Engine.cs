// Stand-in for Unity's player loop (no Unity type of this name): sends the MonoBehaviour messages,
// runs coroutines, deferred destruction and scene loads. Host-facing API:
//
//   Engine.Step(float _deltaTime)  one frame: advance Time; Start for behaviours not started yet;
//                                  Update; resume coroutines (yield null, WaitForSeconds,
//                                  AsyncOperation, Coroutine, nested IEnumerator); LateUpdate;
//                                  then pending Destroy calls and a pending scene load.
//   Engine.Pause(bool)             OnApplicationPause(bool) to every awake behaviour on an active object.
//   Engine.Quit()                  OnApplicationQuit to all, PlayerPrefs.Save(), then every live
//                                  object is destroyed (OnDisable, OnDestroy).
//   Engine.Build(Action)           runs the action with Awake/OnEnable held back until it returns,
//                                  the way a scene load wakes objects after all fields are set.
//   Engine.BuildAsset(Func<T>)     runs the factory in asset mode: GameObjects made inside are
//                                  prefabs (no scene, no messages); Instantiate them for live copies.
//   SceneManager.Register(int, Action)   scene builders (see SceneManager).
//   Resources.Register(string, Object | Func<Object>)   assets (see Resources).
//   Button.Press() / Toggle.Press()      a click (see UnityEngine.UI).
//   Input.PressKey(KeyCode)              a key down seen during the next Step.
//
// Messages are found by reflection on the most derived type (public or private); exceptions thrown
// by messages or coroutines are logged with Debug.LogException and the frame goes on, as in Unity.
// Behaviours are run in creation order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int DontDestroyOnLoadScene = -2;
        internal static int ActiveScene;
        internal static int AssetDepth;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        static readonly Queue<Object> s_DestroyQueue = new Queue<Object>();
        static readonly HashSet<Object> s_Queued = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
        static int s_BuildDepth;
        static bool s_InFrame;
        static int s_PendingScene = -1;
        static AsyncOperation s_PendingSceneOp;

        public static void Step(float _deltaTime)
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("Engine.Step is not re-entrant.");
            }
            s_InFrame = true;
            try
            {
                // A step here sends no FixedUpdate: Unity's player loop calls FixedUpdate on a
                // fixed timestep ahead of Update, but in this stub a behaviour's FixedUpdate is
                // never called.
                Time.Advance(_deltaTime);
                Input.NextFrame();
                RunStarts();
                RunMessage("Update");
                RunCoroutines();
                RunMessage("LateUpdate");
                ProcessDestroys();
                if (s_PendingScene >= 0)
                {
                    int index = s_PendingScene;
                    AsyncOperation op = s_PendingSceneOp;
                    s_PendingScene = -1;
                    s_PendingSceneOp = null;
                    LoadSceneNow(index, op);
                    ProcessDestroys();
                }
                Compact();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        public static void Pause(bool _paused)
        {
            SendToAwake("OnApplicationPause", _paused);
        }

        public static void Quit()
        {
            SendToAwake("OnApplicationQuit");
            PlayerPrefs.Save();
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_Transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
            Compact();
        }

        public static void Build(Action _build)
        {
            s_BuildDepth++;
            try
            {
                _build();
            }
            finally
            {
                EndBuild();
            }
        }

        public static T BuildAsset<T>(Func<T> _build)
        {
            AssetDepth++;
            try
            {
                return _build();
            }
            finally
            {
                AssetDepth--;
            }
        }

        internal static void BeginBuild()
        {
            s_BuildDepth++;
        }

        internal static void EndBuild()
        {
            if (--s_BuildDepth > 0)
            {
                return;
            }
            List<MonoBehaviour> deferred = s_Deferred;
            s_Deferred = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in deferred)
            {
                b.m_Deferred = false;
            }
            foreach (MonoBehaviour b in deferred)
            {
                Refresh(b);
            }
        }

        internal static Component CreateComponent(GameObject _go, Type _type)
        {
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.m_GameObject = _go;
            _go.m_Components.Add(c);
            if (c is MonoBehaviour b && !_go.m_IsAsset)
            {
                Behaviours.Add(b);
                if (s_BuildDepth > 0)
                {
                    b.m_Deferred = true;
                    s_Deferred.Add(b);
                }
                else
                {
                    Refresh(b);
                }
            }
            return c;
        }

        /// <summary>
        /// Brings one behaviour in line with its object's state: Awake once the object is active,
        /// OnEnable/OnDisable as (active and enabled) changes.
        /// </summary>
        internal static void Refresh(MonoBehaviour _b)
        {
            if (_b.m_Destroyed || _b.m_Dying || _b.m_Deferred || _b.m_GameObject.m_IsAsset)
            {
                return;
            }
            if (_b.m_GameObject.activeInHierarchy && !_b.m_Awoken)
            {
                _b.m_Awoken = true;
                Send(_b, "Awake");
            }
            bool active = _b.m_GameObject.activeInHierarchy;
            bool want = _b.m_Awoken && active && _b.enabled && !_b.m_Destroyed && !_b.m_Dying;
            if (want && !_b.m_OnEnableCalled)
            {
                _b.m_OnEnableCalled = true;
                Send(_b, "OnEnable");
            }
            else if (!want && _b.m_OnEnableCalled)
            {
                _b.m_OnEnableCalled = false;
                if (!active)
                {
                    StopCoroutines(_b);
                }
                Send(_b, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject _go)
        {
            foreach (Component c in _go.m_Components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Refresh(b);
                }
            }
            foreach (Transform child in _go.m_Transform.m_Children.ToArray())
            {
                RefreshTree(child.m_GameObject);
            }
        }

        static MethodInfo FindMessage(Type _type, string _name)
        {
            if (s_Messages.TryGetValue((_type, _name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            bool takesBool = _name == "OnApplicationPause";
            for (Type t = _type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == _name && !m.IsGenericMethodDefinition
                        && (ps.Length == 0 || (takesBool && ps.Length == 1 && ps[0].ParameterType == typeof(bool))))
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Messages[(_type, _name)] = found;
            return found;
        }

        static object Send(MonoBehaviour _b, string _name, params object[] _args)
        {
            MethodInfo m = FindMessage(_b.GetType(), _name);
            if (m == null)
            {
                return null;
            }
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : _args;
                return m.Invoke(_b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static bool IsRunning(MonoBehaviour _b)
        {
            return !_b.m_Destroyed && _b.m_OnEnableCalled;
        }

        static void RunStarts()
        {
            for (int i = 0; i < Behaviours.Count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (!b.m_Started && IsRunning(b))
                {
                    b.m_Started = true;
                    if (Send(b, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(b, routine);
                    }
                }
            }
        }

        static void RunMessage(string _name)
        {
            int count = Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (b.m_Started && IsRunning(b) && FindMessage(b.GetType(), _name) != null)
                {
                    Send(b, _name);
                }
            }
        }

        static void SendToAwake(string _name, params object[] _args)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (!b.m_Destroyed && b.m_Awoken && b.m_GameObject.activeInHierarchy)
                {
                    Send(b, _name, _args);
                }
            }
        }

        internal static IEnumerable<Component> LiveComponents(Type _type, bool _includeInactive)
        {
            for (int i = 0; i < Objects.Count; i++)
            {
                GameObject go = Objects[i];
                if (go.m_Destroyed || (!_includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                for (int j = 0; j < go.m_Components.Count; j++)
                {
                    Component c = go.m_Components[j];
                    if (!c.m_Destroyed && _type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            if (_routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null.");
                return null;
            }
            if (_owner.m_Destroyed || !_owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(_owner, _routine);
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour _owner)
        {
            foreach (Coroutine c in Coroutines)
            {
                if (c.m_Owner == _owner)
                {
                    c.m_Done = true;
                }
            }
        }

        static void Advance(Coroutine _c)
        {
            _c.m_Frame = Time.frameCount;
            while (!_c.m_Done)
            {
                IEnumerator top = _c.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _c.m_Done = true;
                    return;
                }
                if (_c.m_Done)
                {
                    return;
                }
                if (!more)
                {
                    _c.m_Stack.Pop();
                    if (_c.m_Stack.Count == 0)
                    {
                        _c.m_Done = true;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _c.m_Stack.Push(nested);
                    continue;
                }
                _c.m_Wait = current;
                if (current is WaitForSeconds w)
                {
                    _c.m_WaitUntil = Time.time + w.m_Seconds;
                }
                return;
            }
        }

        static void RunCoroutines()
        {
            for (int i = 0; i < Coroutines.Count; i++)
            {
                Coroutine c = Coroutines[i];
                if (c.m_Done || c.m_Frame == Time.frameCount)
                {
                    continue;
                }
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
                {
                    c.m_Done = true;
                    continue;
                }
                bool ready;
                switch (c.m_Wait)
                {
                    case WaitForSeconds _:
                        ready = Time.time >= c.m_WaitUntil;
                        break;
                    case AsyncOperation op:
                        ready = op.isDone;
                        break;
                    case YieldInstruction y:
                        ready = !y.keepWaiting;
                        break;
                    default:
                        ready = true;
                        break;
                }
                if (ready)
                {
                    Advance(c);
                }
            }
        }

        // ---- destruction and scenes ----

        internal static void QueueDestroy(Object _o)
        {
            if ((object)_o == null || _o.m_Destroyed || _o.m_Dying || !s_Queued.Add(_o))
            {
                return;
            }
            s_DestroyQueue.Enqueue(_o);
        }

        static void ProcessDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object o = s_DestroyQueue.Dequeue();
                s_Queued.Remove(o);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object _o)
        {
            if ((object)_o == null || _o.m_Destroyed || _o.m_Dying)
            {
                return;
            }
            if (_o is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    g.m_Dying = true;
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        EndComponent(c);
                    }
                }
                if (go.m_Transform.m_Parent != null)
                {
                    go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                    go.m_Transform.m_Parent = null;
                }
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                }
            }
            else if (_o is Transform t)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the GameObject instead.");
            }
            else if (_o is Component comp)
            {
                EndComponent(comp);
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
            }
            else
            {
                _o.m_Destroyed = true;
            }
        }

        static void Collect(GameObject _go, List<GameObject> _into)
        {
            _into.Add(_go);
            foreach (Transform child in _go.m_Transform.m_Children)
            {
                Collect(child.m_GameObject, _into);
            }
        }

        static void EndComponent(Component _c)
        {
            if (!(_c is MonoBehaviour b) || b.m_Dying)
            {
                return;
            }
            b.m_Dying = true;
            StopCoroutines(b);
            if (b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Send(b, "OnDisable");
            }
            if (b.m_Awoken)
            {
                Send(b, "OnDestroy");
            }
        }

        static void Compact()
        {
            Objects.RemoveAll(_go => _go.m_Destroyed);
            Behaviours.RemoveAll(_b => _b.m_Destroyed);
            Coroutines.RemoveAll(_c => _c.m_Done);
        }

        /// <summary>
        /// Inside a frame the load happens at the end of it; called from the host between frames it
        /// happens at once.
        /// </summary>
        internal static void LoadScene(int _index, AsyncOperation _op)
        {
            if (s_InFrame)
            {
                s_PendingScene = _index;
                s_PendingSceneOp = _op;
            }
            else
            {
                LoadSceneNow(_index, _op);
            }
        }

        static void LoadSceneNow(int _index, AsyncOperation _op)
        {
            Action build = SceneManagement.SceneManager.GetBuilder(_index);
            if (build == null)
            {
                Debug.LogError("Scene with build index " + _index + " couldn't be loaded: no builder registered (SceneManager.Register).");
            }
            else
            {
                ProcessDestroys();
                foreach (GameObject go in Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.m_Scene != DontDestroyOnLoadScene)
                    {
                        DestroyNow(go);
                    }
                }
                ActiveScene = _index;
                Build(build);
            }
            if (_op != null)
            {
                _op.m_IsDone = true;
            }
        }
    }
}
