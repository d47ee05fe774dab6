// Stand-in for the Unity player loop: the host (a test or the example) builds scenes and steps
// frames through EngineLoop; the lifecycle messages, coroutines, destroys and scene switches of the
// game's scripts run here as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<GameObject> built = new List<GameObject>();
        static int buildDepth;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;

        /// <summary>The build list: scene names by build index.</summary>
        public static string[] BuildList = new string[0];

        /// <summary>Clears every object, time, scene and input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            pendingDestroys.Clear();
            built.Clear();
            buildDepth = 0;
            pendingScene = null;
            pendingOperation = null;
            SceneManager.ResetState();
            Time.ResetState();
            Input.ResetState();
            Application.ResetState();
            Handheld.vibrations = 0;
            BuildList = new string[0];
        }

        /// <summary>Makes a prefab: an asset in no scene, for Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name, Array.IndexOf(components, typeof(RectTransform)) >= 0) { isAsset = true };
            foreach (Type t in components) if (t != typeof(RectTransform)) go.AddComponent(t);
            return go;
        }

        /// <summary>Builds objects as a loaded scene holds them: Awake/OnEnable run when the build ends.</summary>
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally
            {
                if (--buildDepth == 0)
                {
                    List<GameObject> list = built.ToList();
                    built.Clear();
                    foreach (GameObject go in list.Where(g => g.InScene && g.activeInHierarchy)) Awaken(go);
                }
            }
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float seconds)
        {
            Time.BeginFrame(seconds);
            ForEachBehaviour(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
            // FixedUpdate runs once per frame whatever the frame's length, unlike Unity, which
            // runs it zero or more times per frame on a fixed timestep.
            if (Time.timeScale > 0f) ForEachBehaviour(b => Call(b, "FixedUpdate"));
            ForEachBehaviour(b => Call(b, "Update"));
            foreach (MonoBehaviour b in LiveBehaviours(false))
            {
                foreach (Coroutine co in b.coroutines.ToList()) if (!co.finished) Resume(co);
                b.coroutines.RemoveAll(c => c.finished);
                foreach (var inv in b.invokes.Where(i => i.Value <= Time.time).ToList())
                {
                    b.invokes.Remove(inv);
                    if (!b.destroyed) Invoke(b, FindMethod(b.GetType(), inv.Key), new object[0]);
                }
            }
            pendingOperation?.Tick();
            ForEachBehaviour(b => Call(b, "LateUpdate"));
            // OnGUI runs once per frame here; Unity calls it once for each GUI event, such as
            // layout and repaint, so often several times a frame.
            ForEachBehaviour(b => Call(b, "OnGUI"));
            foreach (var d in pendingDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null) SwitchScene();
        }

        /// <summary>Runs frames of 0.02 s until that much time has passed or the game quits.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !Application.quitRequested; t += 0.02f) Step(0.02f);
        }

        // ---------------------------------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0) built.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToList(); }

        static IEnumerable<MonoBehaviour> LiveBehaviours(bool enabledOnly)
        {
            return objects.Where(g => g.InScene && g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => !b.destroyed && b.awoken && (!enabledOnly || b.enabled));
        }
        static void ForEachBehaviour(Action<MonoBehaviour> a)
        {
            foreach (MonoBehaviour b in LiveBehaviours(true).ToList())
                if (!b.destroyed && b.enabled && b.gameObjectField.activeInHierarchy) a(b);
        }

        // Message methods by script type and name, looked up once: every frame sends the same ones.
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }
        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return;
            object r;
            try { r = m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogError(e.InnerException); return; }
            if (r is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }
        /// <summary>Unity's console: errors, and the exceptions a script throws, go to standard error and the game goes on.</summary>
        internal static void LogError(object message) { Console.Error.WriteLine(message); }
        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Invoke(b, m, new object[0]);
        }

        // Lifecycle -----------------------------------------------------------------------------

        static void Awaken(GameObject go)
        {
            foreach (Transform t in HierarchyOf(go))
            {
                GameObject g = t.gameObjectField;
                if (!g.activeInHierarchy || g.destroyed) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) AwakeAndEnable(b);
            }
        }
        static void AwakeAndEnable(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObjectField.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (!b.destroyed && b.enabled && !b.onEnableCalled && b.gameObjectField.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }
        static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable");
        }
        static List<Transform> HierarchyOf(GameObject go)
        {
            var list = new List<Transform>();
            void Walk(Transform t) { list.Add(t); foreach (Transform c in t.children.ToList()) Walk(c); }
            Walk(go.transformRaw);
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObjectField;
            if (c is MonoBehaviour b && go.InScene && go.activeInHierarchy && !built.Contains(go)) AwakeAndEnable(b);
        }

        internal static void Instantiated(GameObject copy)
        {
            if (!built.Contains(copy) && copy.InScene && copy.activeInHierarchy) Awaken(copy);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.InScene || (buildDepth > 0 && built.Contains(go))) return;
            List<Transform> hierarchy = HierarchyOf(go);
            foreach (Transform t in hierarchy)
            {
                GameObject g = t.gameObjectField;
                if (g != go && !g.activeSelfFlag) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) AwakeAndEnable(b);
                    else { Disable(b); b.StopAllCoroutines(); }
                }
            }
            // A deactivated Animator's parameters go back to their defaults.
            if (!nowActive) foreach (Transform t in hierarchy) t.gameObjectField.GetComponent<Animator>()?.parameters.Clear();
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.gameObjectField.InScene || !b.gameObjectField.activeInHierarchy || !b.awoken) return;
            if (b.enabled) AwakeAndEnable(b); else Disable(b);
        }

        // Coroutines ----------------------------------------------------------------------------

        internal static void Advance(Coroutine co)
        {
            while (!co.finished && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogError(e); break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime wr) wr.until = Time.realtimeSinceStartup + wr.seconds;
                co.waitingOn = y;
                return;
            }
            co.finished = true;
        }
        static void Resume(Coroutine co)
        {
            if (co.owner.destroyed) { co.finished = true; return; }
            object w = co.waitingOn;
            bool ready = w == null
                || w is WaitForSeconds ws && Time.time >= ws.until - 1e-5f
                || w is WaitForSecondsRealtime wr && Time.realtimeSinceStartup >= wr.until - 1e-5f
                || w is AsyncOperation op && op.isDone
                || w is Coroutine c && c.finished
                || !(w is YieldInstruction);
            if (ready) Advance(co);
        }

        // Destroy and scenes --------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>Destroys the objects: every script of every hierarchy gets OnDisable, then OnDestroy, while all still exist.</summary>
        internal static void DestroyNow(params Object[] targets)
        {
            List<Object> live = targets.Where(o => !ReferenceEquals(o, null) && !o.destroyed).ToList();
            List<GameObject> roots = live.OfType<GameObject>().ToList();
            List<GameObject> all = roots.SelectMany(HierarchyOf).Select(t => t.gameObjectField).Distinct().ToList();
            // A Transform passed on its own is skipped with no error, unlike Unity, which logs an
            // error and keeps the Transform.
            List<Component> lone = live.OfType<Component>().Where(c => !(c is Transform)).ToList();
            List<Component> dying = all.SelectMany(g => g.components).Concat(lone).ToList();
            foreach (MonoBehaviour b in dying.OfType<MonoBehaviour>()) { Disable(b); b.StopAllCoroutines(); }
            foreach (MonoBehaviour b in dying.OfType<MonoBehaviour>()) if (b.awoken) Call(b, "OnDestroy");
            foreach (Component c in dying) c.destroyed = true;
            foreach (Component c in lone) c.gameObjectField.components.Remove(c);
            foreach (GameObject g in all) g.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            foreach (GameObject go in roots)
            {
                Transform p = go.transformRaw.parentField;
                if (p != null) p.children.Remove(go.transformRaw);
                go.transformRaw.parentField = null;
            }
            foreach (Object o in live.Where(o => !(o is GameObject) && !(o is Component))) o.destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        static void SwitchScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (pendingOperation != null) { pendingOperation.Complete(); pendingOperation = null; }
            DestroyNow(objects.Where(g => g.InScene && g.transformRaw.parentField == null && !g.keepOnLoad).ToArray());
            pendingDestroys.RemoveAll(d => d.Key.destroyed);
            SceneManager.SetActive(name);
            Time.LevelLoaded();
            Build(() => SceneManager.RaiseLoaded());
        }
    }
}
