// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): just what the game's scripts use, run by EngineLoop instead of Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return objectName ?? ""; }
            set { objectName = value; }
        }

        public override string ToString() { return name; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            if (IsNull(b)) return false;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here the root of a child object is kept; Unity only honours DontDestroyOnLoad for
            // root objects and logs a warning for a child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (typeof(T) == typeof(GameObject)) { found.Add(go as T); continue; }
                foreach (Component c in go.components)
                    if (c is T t && (!(c is Behaviour b) || b.enabled)) found.Add(t);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null, true); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, null, null, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Cloner.Clone(original, parent, null, null, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, position, rotation, true); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, position, rotation, true); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null, true); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position, rotation, true); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, position, rotation, true); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;
        Transform transformField;
        string tagField = "Untagged";

        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }
        internal GameObject(string name, bool asRectTransform)
        {
            this.name = name;
            transformField = asRectTransform ? new RectTransform() : new Transform();
            transformField.gameObjectField = this;
            components.Add(transformField);
            EngineLoop.Register(this);
        }

        void Check()
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        }

        public Transform transform { get { Check(); return transformField; } }
        internal Transform transformRaw { get { return transformField; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is taken as a tag here; Unity throws when the tag is not defined in the tag
        /// manager.
        /// </summary>
        public string tag { get { return tagField; } set { tagField = value; } }
        public bool CompareTag(string t) { return tagField == t; }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                Transform p = transformField.parentField;
                return activeSelfFlag && (p == null || p.gameObjectField.activeInHierarchy);
            }
        }
        internal bool InScene { get { return !destroyed && !transformField.root.gameObjectField.isAsset; } }

        public void SetActive(bool value)
        {
            Check();
            if (value == activeSelfFlag) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) EngineLoop.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Check();
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.ApplySerializedDefaults(c);
            Attach(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            Check();
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }
        public T[] GetComponents<T>() { Check(); return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            Check();
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transformField.children) Collect(child.gameObjectField, includeInactive, list);
        }
        /// <summary>
        /// Components on inactive objects are returned too; Unity's GetComponentInParent without
        /// includeInactive skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            Check();
            for (Transform t = transformField; t != null; t = t.parentField)
            {
                T c = t.gameObjectField.components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName);
                // A component without the method is skipped silently, and no error is logged if
                // nothing receives the message; Unity's default RequireReceiver option logs an
                // error then.
                if (m == null) continue;
                object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
                EngineLoop.Invoke(c, m, args);
            }
        }

        /// <summary>
        /// Only the object's own name is compared; Unity treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;

        void Check()
        {
            if (destroyed || gameObjectField == null || gameObjectField.destroyed)
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
        }

        public GameObject gameObject { get { Check(); return gameObjectField; } }
        public Transform transform { get { Check(); return gameObjectField.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObjectField != null) EngineLoop.EnabledChanged(this);
            }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal bool finished;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            EngineLoop.Advance(co);
            return co;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(c => c.stack.Contains(routine)).ToList()) co.finished = true;
            coroutines.RemoveAll(c => c.finished);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.finished = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }

        public static void print(object message) { Debug.Log(message); }
    }
}
