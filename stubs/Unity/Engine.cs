// Stand-in for the Unity player loop: not the engine. It keeps the loaded scene's objects, runs the
// frame (Awake, Start, FixedUpdate, Update, coroutines, LateUpdate, mouse callbacks, OnGUI), clones and
// destroys objects and loads levels by asking the host to build them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        internal static int building;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static object pendingLevel;
        static GameObject hovered, pressed;

        /// <summary>The host builds the named scene's objects when a level is loaded.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The scenes in build order: index i is level i.</summary>
        public static string[] Levels = new string[0];
        public static bool Quit;

        internal static void Register(GameObject g) { if (!g.prefab && !roots.Contains(g)) roots.Add(g); }
        internal static void Unregister(GameObject g) => roots.Remove(g);
        public static IEnumerable<GameObject> AllObjects() => roots.ToList().SelectMany(r => r.transform.Tree()).Select(t => t.gameObject).Where(g => !g.destroyed);
        static IEnumerable<Behaviour> Live() => AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<Behaviour>().Where(b => b.enabled && !b.destroyed);

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Find(Type t, string m)
        {
            if (!methods.TryGetValue((t, m), out var mi))
            {
                for (Type x = t; x != null && mi == null && x != typeof(MonoBehaviour); x = x.BaseType)
                    mi = x.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(k => k.Name == m && k.GetParameters().Length <= 1).OrderBy(k => k.GetParameters().Length).FirstOrDefault();
                methods[(t, m)] = mi;
            }
            return mi;
        }
        /// <summary>Calls a message method by name, as the engine does; false when the object has none.</summary>
        public static bool Invoke(Behaviour b, string method, object arg = null)
        {
            MethodInfo mi = Find(b.GetType(), method);
            if (mi == null) return false;
            object[] args = mi.GetParameters().Length == 1 ? new[] { arg } : null;
            object r;
            try { r = mi.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            if (r is IEnumerator e2 && b is MonoBehaviour mb) mb.StartCoroutine(e2);
            return true;
        }

        internal static void Wake(Behaviour b, bool enable = false)
        {
            if (!b.awoken) { b.awoken = true; Invoke(b, "Awake"); }
            if (b.enabled) Invoke(b, "OnEnable");
        }
        internal static void Wake(Component c) { if (c is Behaviour b) Wake(b); }
        internal static void WakeTree(GameObject g)
        {
            foreach (var b in g.transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.ToList()).OfType<Behaviour>().ToList())
                if (b.enabled) Wake(b);
        }
        internal static void DisableTree(GameObject g)
        {
            foreach (var b in g.transform.Tree().SelectMany(t => t.gameObject.components.ToList()).OfType<Behaviour>().ToList())
                if (b.awoken) { Invoke(b, "OnDisable"); b.routines.Clear(); }
        }
        internal static void Destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }
        static void Sweep()
        {
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g)
                {
                    foreach (var b in g.transform.Tree().SelectMany(t => t.gameObject.components).OfType<Behaviour>().ToList()) Invoke(b, "OnDestroy");
                    foreach (var t in g.transform.Tree().ToList()) { t.gameObject.destroyed = true; t.gameObject.components.ForEach(c => c.destroyed = true); }
                    g.transform.parent?.children.Remove(g.transform);
                    roots.Remove(g);
                }
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); if (c is Behaviour b) b.routines.Clear(); }
            }
            doomed.Clear();
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            building++;
            GameObject copy;
            try
            {
                copy = Copy(original, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                copy.name = original.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { building--; }
            if (copy.activeInHierarchy && building == 0) WakeTree(copy);
            return copy;
        }
        static GameObject Copy(GameObject g, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, isActive = g.isActive };
            map[g] = n; map[g.transform] = n.transform;
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                k.gameObject = n; n.components.Add(k); map[c] = k;
            }
            foreach (Transform child in g.transform.children)
                Copy(child.gameObject, map).transform.SetParent(n.transform, false);
            return n;
        }
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.Contains("k__BackingField") && f.DeclaringType == typeof(Component)) continue;
                    if (f.DeclaringType == typeof(Behaviour) && f.FieldType != typeof(bool) || f.Name == "started" || f.Name == "awoken") continue;
                    // As the engine's serialiser: a script's private fields and UnityScript arrays start fresh in the copy.
                    if (f.DeclaringType.Assembly != typeof(Object).Assembly && (!f.IsPublic || f.FieldType == typeof(UnityScript.Lang.Array))) continue;
                    object v = f.GetValue(from);
                    if (v is System.Array a && !(v is string))
                    {
                        var b = (System.Array)a.Clone();
                        for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is object e && map.TryGetValue(e, out var m)) b.SetValue(m, i);
                        v = b;
                    }
                    else if (v is Material mat) v = new Material(mat);
                    else if (v != null && map.TryGetValue(v, out var m)) v = m;
                    f.SetValue(to, v);
                }
        }

        /// <summary>Drops the scene's objects (not the kept ones) and has the host build the level.</summary>
        public static void LoadLevel(object level)
        {
            string name = level is int i ? (i < Levels.Length ? Levels[i] : i.ToString()) : (string)level;
            // As the engine: a level that is not in the build is an error, and the current scene stays.
            if (!Levels.Contains(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (GameObject g in roots.ToList().Where(g => !g.keep)) { Destroy(g); }
            Sweep();
            loading.Clear();
            Application.loadedLevelName = name;
            Application.loadedLevel = Array.IndexOf(Levels, name);
            hovered = pressed = null;
            GUI.ClearFocus();
            building++;
            try { SceneBuilder?.Invoke(name); }
            finally { building--; }
            foreach (GameObject g in roots.ToList().Where(g => !g.keep && g.activeInHierarchy)) WakeTree(g);
            foreach (Behaviour b in Live().ToList()) Invoke(b, "OnLevelWasLoaded", Application.loadedLevel);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame(float dt = 0.02f)
        {
            Time.Advance(dt);
            foreach (var b in Live().ToList()) if (!b.awoken) Wake(b);
            foreach (var b in Live().ToList()) if (!b.started) { b.started = true; Invoke(b, "Start"); }
            foreach (var b in Live().ToList()) Invoke(b, "FixedUpdate");
            foreach (var b in Live().ToList()) if (b.started) Invoke(b, "Update");
            WWW.WaitAll();
            foreach (var b in Live().ToList()) foreach (var c in b.routines.ToList()) c.Step();
            foreach (var b in Live().ToList()) Invoke(b, "LateUpdate");
            Mouse();
            // The cameras render: scripts on a camera's object draw after it.
            GL.Vertices.Clear();
            foreach (var b in Live().Where(b => b.GetComponent<Camera>() != null).ToList()) Invoke(b, "OnPostRender");
            GUI.BeginPass();
            foreach (var b in Live().ToList()) Invoke(b, "OnGUI");
            GUI.EndPass();
            foreach (var op in loading.ToList()) op.Tick();
            Input.EndFrame();
            Sweep();
            if (pendingLevel != null) { object l = pendingLevel; pendingLevel = null; LoadLevel(l); }
        }

        static void Mouse()
        {
            Camera cam = Camera.main;
            GameObject hit = null;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit h)) hit = h.collider.gameObject;
            if (hovered != hit) { if (hovered) Send(hovered, "OnMouseExit"); hovered = hit; if (hit) Send(hit, "OnMouseEnter"); }
            if (hit) Send(hit, "OnMouseOver");
            if (Input.GetMouseButtonDown(0)) { pressed = hit; if (hit) Send(hit, "OnMouseDown"); }
            if (Input.GetMouseButtonUp(0))
            {
                if (pressed) { Send(pressed, "OnMouseUp"); if (pressed == hit) Send(hit, "OnMouseUpAsButton"); }
                pressed = null;
            }
        }
        static void Send(GameObject g, string m) { if (g.activeInHierarchy) g.SendMessage(m, null, SendMessageOptions.DontRequireReceiver); }

        public static void QuitApplication()
        {
            foreach (var b in Live().ToList()) Invoke(b, "OnApplicationQuit");
            Quit = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal object level;
        int frames;
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : Math.Min(0.9f, frames * 0.3f);
        public bool allowSceneActivation = true;
        internal void Tick()
        {
            if (++frames < 4) return;
            isDone = true;
            Engine.loading.Remove(this);
            if (allowSceneActivation) Engine.pendingLevel = level;
        }
    }
}
