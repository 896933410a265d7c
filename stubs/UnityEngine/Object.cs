// Stand-in for Unity's UnityEngine.Object, the script attributes and Debug: fake null, Destroy, Instantiate, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }

        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj, float t = 0f) { World.Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // Any object passed in is kept by marking its root, so a child also keeps its whole
            // hierarchy; Unity applies this only to root objects and gives a warning for a child.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return World.Instantiate(original, null, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return World.Instantiate(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return World.Instantiate(original, parent, null, null); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in World.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T found && !c.destroyed)
                            return found;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public static class Debug
    {
        public static void Log(object message) { World.Print(message == null ? "Null" : message.ToString()); }

        public static void LogError(object message) { World.Print("[error] " + message); }
    }
}
