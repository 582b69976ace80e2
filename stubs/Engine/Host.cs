// Stand-in for the Unity player's inner loop: scenes, frames, lifecycle calls, messages, coroutines, and the calls a host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wakeAt;
            public int frameStarted;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string levelToLoad;
        static int frame;
        internal static KeyCode? keyDown;
        internal static iPhoneKeyboard keyboard;

        /// <summary>Set by Application.Quit; the host ends after the frame.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Back to a clean engine: no objects, assets, scenes, coroutines or preferences.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            assets.Clear();
            scenes.Clear();
            doomed.Clear();
            routines.Clear();
            levelToLoad = null;
            keyDown = null;
            keyboard = null;
            QuitRequested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Resources.placeholders.Clear();
            AdManager.Esc = false;
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void AddAsset(string path, Object asset) { assets[path] = asset; }

        internal static int SceneCount { get { return scenes.Count; } }

        /// <summary>A GameObject kept out of the scene, as a prefab's node is.</summary>
        public static GameObject NewPrefab(string name) { return new GameObject(name, true); }

        /// <summary>Every live object in the scene, oldest first.</summary>
        public static IEnumerable<GameObject> Live() { return objects.Where(g => g.InScene); }

        public static void PressKey(KeyCode key) { keyDown = key; }

        /// <summary>The open keyboard gets the text and closes; false when none is open.</summary>
        public static bool Type(string text)
        {
            if (keyboard == null || !keyboard.active) return false;
            keyboard.text = text;
            keyboard.active = false;
            return true;
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            scenes[index].Value();
            foreach (GameObject go in Live().Where(g => g.kept).ToList()) Send(go, "OnLevelWasLoaded", new object[] { index }, false);
        }

        internal static void RequestLevel(string name) { levelToLoad = name; }

        /// <summary>Sends a message to every live object, as the player does with OnApplicationQuit.</summary>
        public static void SendToAll(string message)
        {
            foreach (GameObject go in Live().ToList()) Notify(go, message);
        }

        /// <summary>Sends a message that the object may not take, as a touch or the player's quit does.</summary>
        public static void Notify(GameObject go, string message) { Send(go, message, new object[0], false); }

        /// <summary>One frame; the host's input (a touch, a typed line, an alert's answer) comes after Start and before Update.</summary>
        public static void Frame(float seconds, Action input = null)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
                {
                    if (!Runs(b)) continue;
                    if (!b.awoken) Wake(b);
                    b.started = true;
                    Call(b, "Start", new object[0]);
                    any = true;
                }
            }
            input?.Invoke();
            List<MonoBehaviour> running = Behaviours().Where(b => b.started).ToList();
            foreach (MonoBehaviour b in running) if (Runs(b)) Call(b, "Update", new object[0]);
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, so
            // several times a frame; FixedUpdate and LateUpdate are never called by this loop.
            foreach (MonoBehaviour b in running) if (Runs(b)) Call(b, "OnGUI", new object[0]);

            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject) { routines.Remove(r); continue; }
                if (r.frameStarted == frame || Time.time < r.wakeAt) continue;
                Step(r);
            }

            foreach (AudioSource source in Live().SelectMany(g => g.GetComponents(typeof(AudioSource))).Cast<AudioSource>())
                source.Advance(seconds);
            keyDown = null;

            foreach (Object o in doomed.ToList()) if (o) DestroyNow(o);
            doomed.Clear();
            if (levelToLoad != null)
            {
                int index = scenes.FindIndex(s => s.Key == levelToLoad);
                levelToLoad = null;
                // A name with no matching scene is dropped without a message, while Unity logs an
                // error that the level could not be loaded.
                if (index >= 0) LoadScene(index);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.InScene && b.go.active; }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake", new object[0]);
            // OnEnable is called here whatever the behaviour's enabled field holds, while Unity
            // calls it only for enabled behaviours.
            Call(c, "OnEnable", new object[0]);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps, frameStarted = frame };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            // Only WaitForSeconds delays the routine; any other yielded value, a nested coroutine
            // included, resumes it on the next frame, while Unity waits for a yielded coroutine to
            // finish.
            r.wakeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        internal static void Send(GameObject go, string method, object[] args, bool needReceiver = true)
        {
            bool received = false;
            foreach (Component c in go.components.OfType<MonoBehaviour>().ToList())
                received |= !c.destroyed && Call(c, method, args);
            if (!received && needReceiver) Debug.LogWarning("SendMessage " + method + " has no receiver!");
        }

        /// <summary>Calls the most derived method of that name; one returning IEnumerator runs as a coroutine.</summary>
        static bool Call(Component c, string method, object[] args)
        {
            MethodInfo m = Method(c.GetType(), method, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator steps && c is MonoBehaviour b) b.StartCoroutine(steps);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static MethodInfo Method(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                found = named.FirstOrDefault(m => m.GetParameters().Length == argc) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methods[key] = found;
            return found;
        }

        static void Report(Exception e) { Console.Error.WriteLine(e); }

        internal static void DestroyLater(Object o) { doomed.Add(o); }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                // Only OnDisable is called here, even for a disabled behaviour, and OnDestroy is
                // never sent; Unity calls OnDisable only on enabled behaviours and then calls
                // OnDestroy.
                if (c is MonoBehaviour b && b.awoken && b.go.active) Call(b, "OnDisable", new object[0]);
                c.destroyed = true;
                if (!(c is Transform)) c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Copies a GameObject tree with every component's fields; references into the tree point at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(original, null, copies, pairs);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, CopyOf(f.GetValue(pair.Key), copies));
            foreach (KeyValuePair<Component, Component> pair in pairs)
                if (pair.Value.go.active && !pair.Value.destroyed) Wake(pair.Value);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> copies, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, selfActive = source.selfActive };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.go = copy;
                copy.components.Add(made);
                copies[c] = made;
                pairs.Add(new KeyValuePair<Component, Component>(c, made));
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, copy.transform, copies, pairs);
            return copy;
        }

        static object CopyOf(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array items)
            {
                Array array = (Array)items.Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyOf(array.GetValue(i), copies), i);
                return array;
            }
            return value;
        }
    }
}
