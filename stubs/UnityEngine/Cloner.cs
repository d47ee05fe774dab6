// Stand-in for Unity's serializer as Instantiate and AddComponent use it: serialized defaults and
// the copy of a hierarchy with its serialized fields, references inside the copy re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static bool IsEngineType(Type t) { return t.Assembly == engine; }

        // The fields Unity would serialize for a script type, or an engine component's inspector state.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t == typeof(Behaviour)) { if (f.Name == "enabledFlag") yield return f; continue; }
                    if (IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void ApplySerializedDefaults(object obj) { ApplySerializedDefaults(obj, 0); }
        static void ApplySerializedDefaults(object obj, int depth)
        {
            if (depth > 7 || IsEngineType(obj.GetType())) return;
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(obj, "");
                else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
                else if (IsSerializableClass(ft))
                {
                    object v = Activator.CreateInstance(ft);
                    ApplySerializedDefaults(v, depth + 1);
                    f.SetValue(obj, v);
                }
            }
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObjectField;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, map);
            copy.name = source.name + "(Clone)";
            Transform ct = copy.transformRaw;
            if (parent != null) ct.SetParent(parent, false);
            if (position.HasValue) { ct.position = position.Value; ct.rotation = rotation.Value; }
            else if (parent != null && worldPositionStays)
            {
                ct.position = source.transformRaw.position;
                ct.rotation = source.transformRaw.rotation;
            }
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            EngineLoop.Instantiated(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transformRaw is RectTransform)
            {
                tag = source.tag,
                layer = source.layer,
                activeSelfFlag = source.activeSelfFlag
            };
            map[source] = copy;
            Transform st = source.transformRaw, ct = copy.transformRaw;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform sr) { ((RectTransform)ct).anchoredPosition = sr.anchoredPosition; ((RectTransform)ct).sizeDelta = sr.sizeDelta; }
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CopyObjects(child.gameObjectField, map);
                cc.transformRaw.parentField = ct;
                ct.children.Add(cc.transformRaw);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
            if (!IsEngineType(to.GetType())) ApplySerializedDefaults(to);
        }

        static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && IsEngineType(t)) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CopyValue(e, t.GetGenericArguments()[0], map, depth));
                return nl;
            }
            // Nested serializable objects are deep-copied only down to this depth, and past it the
            // copy shares the original's object; Unity serializes nested classes down to 10
            // levels.
            if (depth < 7 && (IsSerializableClass(t) || t.IsValueType))
            {
                object n = t.IsValueType ? v : Activator.CreateInstance(t);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
                return n;
            }
            // A value whose class lacks [Serializable] reaches the copy as the same instance here;
            // Unity doesn't serialize such a field, so its clone keeps the value its own
            // constructor gave.
            return v;
        }
    }
}
