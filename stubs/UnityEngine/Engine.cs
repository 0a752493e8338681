// Stand-in for the Unity engine's player loop, time and scene manager: the one driver the host
// calls to run frames of 1/30 s, in the engine's documented order of events. The engine itself
// does not run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances exactly 1/30 s before scaling, unlike Unity, whose frame time
        /// follows real time.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        const double Early = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> scripts = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame, pendingScene = -1, activeScene = -1;
        internal static double time;
        static bool holding;

        /// <summary>The build list: scenes are numbered in the order they are added.</summary>
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal static string ActiveSceneName { get { return activeScene < 0 ? "" : scenes[activeScene].name; } }

        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / FrameTime)); n > 0; n--)
                Frame();
        }

        public static void Frame()
        {
            if (pendingScene >= 0)
                Load();
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            // Scripts made during this frame start on the next one.
            Behaviour[] running = scripts.ToArray();
            foreach (Behaviour b in running)
                if (b is MonoBehaviour m && m.live && !m.started)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            foreach (Behaviour b in running)
                if (b is MonoBehaviour m && m.live && m.started)
                    Call(m, "Update");
            foreach (Behaviour b in running)
                if (b is NavMeshAgent agent && agent.enabled && agent.gameObject.activeInHierarchy)
                    agent.Move(Time.deltaTime);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame <= frame && c.until <= time + Early)
                    Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
                if (i.due <= time + Early)
                {
                    invokes.Remove(i);
                    if (i.owner)
                        Call(i.owner, i.method);
                }
            foreach (var d in destroys.ToArray())
                if (d.due <= time + Early)
                {
                    destroys.Remove(d);
                    Kill(d.target);
                }
        }

        /// <summary>Drops every object, the time, pending loads, the build list and the prefs.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            scripts.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            frame = 0;
            time = 0;
            pendingScene = activeScene = -1;
            Time.timeScale = 1f;
            PlayerPrefs.Drop();
        }

        static void Load()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.kept)
                    Kill(g);
            activeScene = index;
            // Held back while the scene is made, as if it were read from a file with its fields set.
            holding = true;
            try { scenes[index].build(); }
            finally { holding = false; }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null)
                    Refresh(g);
        }

        /// <summary>
        /// Destroying a game object calls OnDisable through Refresh but never OnDestroy, unlike
        /// Unity, which also calls OnDestroy. Any other object is only marked destroyed and stays
        /// in its object's component list, while Unity removes it.
        /// </summary>
        static void Kill(Object target)
        {
            if (!target)
                return;
            GameObject g = target as GameObject;
            if (g == null)
            {
                target.destroyed = true;
                return;
            }
            g.active = false;
            Refresh(g);
            g.transform.Attach(null);
            Drop(g);
        }

        static void Drop(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                if (c is Behaviour b)
                    scripts.Remove(b);
            }
            foreach (Transform child in g.transform.children)
                Drop(child.gameObject);
        }

        internal static void Attach(Component c, GameObject owner)
        {
            c.gameObject = owner;
            owner.components.Add(c);
            if (c is MonoBehaviour || c is NavMeshAgent)
                scripts.Add((Behaviour)c);
        }

        /// <summary>
        /// Brings each script of the object and its children in line with its active state: Awake the
        /// first time it is active, then OnEnable or OnDisable as it comes alive or goes off. Going
        /// inactive stops the object's coroutines.
        /// </summary>
        internal static void Refresh(GameObject g)
        {
            if (holding || !g)
                return;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed)
                    continue;
                if (g.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool alive = g.activeInHierarchy && b.enabled;
                if (alive && !b.live)
                {
                    b.live = true;
                    Call(b, "OnEnable");
                }
                else if (!alive && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                if (!g.activeInHierarchy)
                    StopAll(b);
            }
            foreach (Transform child in g.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        /// <summary>
        /// Copies the object with its children and components, unwired to the scripts' lifecycle; a
        /// copied field that points into the original points into the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            // Only fields holding a single Object are redirected to the copy. Arrays and lists are
            // shared with the original and keep pointing into it, unlike Unity, which copies
            // serialized collections and remaps them.
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                            f.SetValue(c, mapped);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
                if (!(c is Transform))
                    map[c] = c.CopyFor(copy);
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                    found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>Calls the script's method of that name, public or not; false when it has none.</summary>
        internal static bool Call(Component target, string name, object value = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
                return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.frame = frame + 1;
            // Only WaitForSeconds is recognized: yielding a Coroutine or any other value waits one
            // frame, unlike Unity, which waits for a yielded Coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (ReferenceEquals(c.owner, owner))
                    c.done = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }

        /// <summary>Every object, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only game objects are searched, so a component type gives an empty array, unlike
            // Unity, which also returns components and assets.
            return Engine.objects.FindAll(g => g is T).ConvertAll(g => (T)(Object)g).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the start of the next frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            int index = Engine.SceneIndex(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else
                LoadScene(index);
        }

        /// <summary>
        /// An index outside the build list is stored as is and throws when the next frame loads it,
        /// unlike Unity, which logs an error.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
    }
}
