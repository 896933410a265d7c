// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keep, activeNow;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; internal set; }

        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            World.Created(this);
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            World.RefreshActive(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !isAsset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            World.RefreshActive(this);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // Only the first type named by each RequireComponent attribute is added here; Unity's
            // RequireComponent can name up to three types and adds every one of them that is
            // missing.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            if (type == typeof(RectTransform))
                return transform is RectTransform ? transform : Transform.Replace(this);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Serialization.InitFields(c);
            components.Add(c);
            World.Added(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
                World.Call(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name exactly; Unity's GameObject.Find also accepts a
            // slash-separated hierarchy path, which this stub only finds if an object's name
            // contains those same slashes.
            return World.Objects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag string is accepted, and one that no object carries gives null; Unity instead
            // throws for a tag that is not defined in the tag manager.
            return World.Objects().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return World.Objects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string value) { return gameObject.tag == value; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour mb)
                    World.RefreshEnabled(mb);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = World.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            IEnumerator routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return World.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { World.StopCoroutines(this, methodName); }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines() { World.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { World.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
    }
}
