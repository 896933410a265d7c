// Stand-in for Unity's serialisation of components: which fields a copy takes, and that serialised
// lists, arrays and classes are never null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Serialization
    {
        static readonly string[] lifecycle = { "destroyed", "awoken", "started", "onEnableCalled", "<gameObject>k__BackingField" };

        static bool IsEngine(Type declaring) { return declaring.Namespace != null && declaring.Namespace.StartsWith("UnityEngine"); }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsEngine(t) ? !lifecycle.Contains(f.Name) && !f.IsInitOnly : IsSerialized(f))
                        yield return f;
                }
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
                return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsGenericType)
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || IsEngine(t);
        }

        internal static void InitFields(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
                if (!IsEngine(f.DeclaringType) && f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true));
        }

        internal static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Every listener is carried over to the copy here. In Unity an instantiated copy gets
            // only the listeners set in the inspector, not those added at run time with
            // AddListener.
            if (value is UnityEventBase unityEvent)
                return unityEvent.Copy();
            // A field holding an instance of a serialisable class ends here, so the original and
            // the copy share that one instance. Unity gives the copy its own deserialised
            // instance.
            return value;
        }

        internal static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform a && to is RectTransform b)
            {
                b.sizeDelta = a.sizeDelta;
                b.pivot = a.pivot;
                b.anchorMin = a.anchorMin;
                b.anchorMax = a.anchorMax;
            }
        }
    }
}
