// Stand-in for the Unity player loop: the one static world of objects, the frame step, scene loading,
// messages in Unity's order, coroutines, Invoke and deferred Destroy. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Invocation> invocations = new List<Invocation>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int suppress, assetMode;
        static string pendingScene;
        static AsyncOperation pendingOperation;

        public static event Action<string> OnPrint;

        public static readonly List<string> Output = new List<string>();

        public static string ActiveScene { get; private set; } = "";

        public static int Errors { get; private set; }

        public static void Print(string line)
        {
            Output.Add(line);
            if (OnPrint != null) { OnPrint(line); }
        }

        // Objects and lifecycle

        internal static IEnumerable<GameObject> Objects() { return objects.Where(go => !go.destroyed).ToList(); }

        public static IEnumerable<GameObject> SceneObjects() { return Objects(); }

        internal static void Created(GameObject go)
        {
            if (assetMode > 0)
                go.isAsset = true;
            else
                objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && !c.gameObject.isAsset)
                behaviours.Add(mb);
            if (c.gameObject.activeNow && suppress == 0)
                Activate(c);
        }

        static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && mb.gameObject.activeNow && !mb.destroyed)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void RefreshActive(GameObject go)
        {
            if (suppress > 0 || go.isAsset)
                return;
            bool now = go.activeInHierarchy;
            if (now && !go.activeNow)
            {
                go.activeNow = true;
                foreach (Component c in go.components.ToList())
                {
                    if (!go.activeNow)
                        return;
                    Activate(c);
                }
            }
            else if (!now && go.activeNow)
            {
                go.activeNow = false;
                foreach (Component c in go.components.ToList())
                    Deactivate(c);
                foreach (Coroutine co in coroutines.Where(co => co.owner.gameObject == go))
                    co.done = true;
            }
            foreach (Transform child in go.transform)
                RefreshActive(child.gameObject);
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            if (suppress > 0 || !mb.gameObject.activeNow || !mb.awoken)
                return;
            if (mb.enabled)
                Activate(mb);
            else
                Deactivate(mb);
        }

        // Messages

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo method = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
            if (method == null && arg != null)
                method = FindMethod(mb.GetType(), name, 0);
            if (method == null)
                return null;
            return Guard(mb.GetType().Name + "." + name, () => method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        public static object Guard(string where, Func<object> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Errors++;
                string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
                Print("[error] " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
                return null;
            }
        }

        // Destroy

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
                destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform)
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList())
                    RemoveComponent(c);
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                go.activeNow = false;
            }
            else if (obj is Component c && !(obj is Transform))
            {
                RemoveComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                // A Transform also lands here and is only flagged as destroyed. Unity refuses to
                // destroy a Transform component and logs an error instead.
                obj.destroyed = true;
            }
        }

        static void RemoveComponent(Component c)
        {
            if (c.destroyed)
                return;
            if (c.gameObject.activeNow)
                Deactivate(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
                Call(mb, "OnDestroy");
            c.destroyed = true;
            foreach (Coroutine co in coroutines.Where(co => co.owner == c))
                co.done = true;
            invocations.RemoveAll(inv => inv.owner == c);
        }

        // Instantiate: a deep copy of the hierarchy, references inside it pointing at the copies.

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suppress++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform))
                        Serialization.Copy((Component)pair.Key, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                // With a parent, the position and rotation arguments are ignored and the copy
                // keeps its local values under that parent. Unity places the copy at the given
                // world position and rotation even when a parent is passed.
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                else
                {
                    copy.transform.position = position ?? source.transform.position;
                    copy.transform.rotation = rotation ?? source.transform.rotation;
                }
            }
            finally
            {
                suppress--;
            }
            RefreshActive(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            Serialization.CopyTransform(source.transform, copy.transform);
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component added = (Component)Activator.CreateInstance(c.GetType(), true);
                    added.gameObject = copy;
                    copy.components.Add(added);
                    map[c] = added;
                }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            foreach (Component c in copy.components)
                Added(c);
            return copy;
        }

        // Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in coroutines.Where(co => co.owner == owner && (methodName == null || co.methodName == methodName)))
                co.done = true;
        }

        static void Resume(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                object moved = Guard(co.owner.GetType().Name + " coroutine", () => top.MoveNext());
                if (co.done)
                    return;
                if (!(moved is bool) || !(bool)moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                co.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                return;
            }
            co.done = true;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner == null || (co.waitFor is WaitForEndOfFrame) != endOfFrame)
                    continue;
                if (co.waitFor is Coroutine other && !other.done)
                    continue;
                if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt)
                    continue;
                Resume(co);
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(inv => inv.owner == owner && (method == null || inv.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invocations.OrderBy(i => i.at).ToList())
            {
                if (inv.at > Time.time || !invocations.Contains(inv))
                    continue;
                if (inv.repeat > 0)
                    inv.at += inv.repeat;
                else
                    invocations.Remove(inv);
                if (inv.owner != null && inv.owner.gameObject.activeInHierarchy)
                    Call(inv.owner, inv.method);
            }
        }

        // Scenes

        public static void RegisterScene(string name, Action build) { sceneBuilders[name] = build; }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation { progress = 0.9f };
            return pendingOperation;
        }

        // Builds a scene now: what is not kept is destroyed, the builder makes the new objects,
        // then they wake up in the order they were made.
        public static void LoadSceneNow(string name)
        {
            Action build;
            if (!sceneBuilders.TryGetValue(name, out build))
            {
                Print("[error] Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Objects().Where(go => go.transform.parent == null && !go.keep))
                DestroyNow(go);
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            ActiveScene = name;
            Print("[scene] " + name);
            int first = objects.Count;
            suppress++;
            try
            {
                build();
            }
            finally
            {
                suppress--;
            }
            foreach (GameObject go in objects.Skip(first).Where(go => go.transform.parent == null).ToList())
                RefreshActive(go);
        }

        // Prefabs and other assets: objects made inside the scope live outside every scene.
        public static T Asset<T>(Func<T> make)
        {
            assetMode++;
            suppress++;
            try
            {
                return make();
            }
            finally
            {
                assetMode--;
                suppress--;
            }
        }

        // The frame

        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.NextFrame();
            EasyTouch.Process();
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && IsLive(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per Step, whatever dt is, as long as timeScale is
            // positive. Unity runs it on a fixed timestep, so a frame can have zero or several
            // fixed updates.
            if (Time.timeScale > 0)
                foreach (MonoBehaviour mb in Live())
                    if (mb.started && IsLive(mb))
                        Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Live())
                if (mb.started && IsLive(mb))
                    Call(mb, "Update");
            // LateUpdate is never sent by this loop, while Unity calls it on each live behaviour
            // every frame after Update.
            RunInvokes();
            ResumeCoroutines(false);
            DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
            AudioSource.Tick();
            ResumeCoroutines(true);
            foreach (KeyValuePair<Object, float> entry in destroyQueue.Where(e => e.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(mb => mb.destroyed);
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                LoadSceneNow(name);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeNow; }

        static List<MonoBehaviour> Live() { return behaviours.Where(IsLive).ToList(); }

        // Everything goes: objects (kept ones too), scenes, assets, tweens, time, input and saved-prefs cache.
        public static void Reset()
        {
            foreach (GameObject go in Objects().Where(go => go.transform.parent == null))
                DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            ActiveScene = "";
            Errors = 0;
            Output.Clear();
            OnPrint = null;
            Resources.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.Reset();
            Input.Reset();
            AudioSource.Reset();
            PlayerPrefs.Reload();
        }
    }
}
