// Stand-in for the UnityEngine object model (Object, GameObject, Component, Transform, MonoBehaviour):
// not the engine, only the members the project's scripts call: a real hierarchy, components, cloning,
// destruction and reflection messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        public virtual string name { get => _name; set => _name = value; }
        internal bool destroyed;
        public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => GetInstanceID();
        /// <summary>
        /// The stub returns only the name, unlike Unity, which appends the type in parentheses, as
        /// in "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o) { if (!Dead(o)) Engine.Destroy(o); }
        /// <summary>
        /// The delay t is ignored and the object is destroyed at once, unlike Unity, which waits t
        /// seconds.
        /// </summary>
        public static void Destroy(Object o, float t) => Destroy(o);
        public static void DestroyImmediate(Object o) => Destroy(o);
        /// <summary>
        /// The root of a child is marked to be kept here, unlike Unity, which logs a warning for
        /// non-root objects and does not keep them.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            t.position = position; t.rotation = rotation;
            return o;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Object o = Instantiate(original, position, rotation);
            ((o as GameObject)?.transform ?? (o as Component)?.transform).SetParent(parent);
            return o;
        }
        /// <summary>
        /// Anything other than a GameObject or Component is returned itself, not copied, unlike
        /// Unity, which clones assets such as materials or ScriptableObjects.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original is GameObject g) return Engine.Clone(g, null);
            if (original is Component c) return Engine.Clone(c.gameObject, null).GetComponent(c.GetType());
            return original;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        /// <summary>
        /// The search covers only components, so asking for typeof(GameObject) finds nothing here,
        /// unlike Unity, which returns GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type t) =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(t.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true, keep, prefab;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
            foreach (Type t in types) AddComponent(t);
        }
        /// <summary>Host helper: a prefab asset lives outside the scene and is only copied by Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] types)
        {
            Engine.building++;
            try { var g = new GameObject(name, types); g.prefab = true; Engine.Unregister(g); return g; }
            finally { Engine.building--; }
        }
        public GameObject gameObject => this;
        public bool activeSelf => isActive;
        public bool activeInHierarchy => isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            if (value && activeInHierarchy) Engine.WakeTree(this);
            if (!value) Engine.DisableTree(this);
        }
        public bool active { get => isActive; set => SetActive(value); }
        public void SetActiveRecursively(bool value) { foreach (Transform t in transform.Tree()) t.gameObject.SetActive(value); }
        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && Engine.building == 0) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public Component[] GetComponents(Type t) => components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component GetComponentInChildren(Type t) => GetComponentsInChildren(t).FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) =>
            transform.Tree().Where(x => includeInactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.GetComponents(t)).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && Engine.Invoke(b, method, value)) found = true;
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        /// <summary>
        /// The options argument is ignored and a missing receiver is never reported, unlike Unity,
        /// which logs an error under RequireReceiver when nothing handles the message.
        /// </summary>
        public void BroadcastMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (Transform t in transform.Tree().ToArray())
                if (t.gameObject.activeInHierarchy) t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string method, SendMessageOptions options) => BroadcastMessage(method, null, options);

        /// <summary>
        /// The name is matched exactly, so a path such as "A/B" finds nothing here, unlike Unity,
        /// which walks the hierarchy for slash-separated paths.
        /// </summary>
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        /// <summary>
        /// Every primitive gets a BoxCollider and an empty Mesh here, unlike Unity, which gives a
        /// sphere, capsule or plane its matching collider and a built-in mesh.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider));
            g.GetComponent<MeshFilter>().mesh = new Mesh();
            return g;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject?.name; set { if (gameObject != null) gameObject.name = value; } }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string t) => gameObject.GetComponent(t);
        public Component[] GetComponents(Type t) => gameObject.GetComponents(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Component GetComponentInChildren(Type t) => gameObject.GetComponentInChildren(t);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => gameObject.GetComponentsInChildren(t, includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(m, v, o);
        public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(m, v, o);
        public void BroadcastMessage(string m, SendMessageOptions o) => gameObject.BroadcastMessage(m, null, o);
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (value && gameObject.activeInHierarchy) Engine.Wake(this, true); else if (!value) Engine.Invoke(this, "OnDisable"); }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine, this);
            routines.Add(c);
            c.Step();
            return c;
        }
        public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)GetType().GetMethod(method, Engine.Flags, null, Type.EmptyTypes, null).Invoke(this, null));
        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => routines.Remove(routine);
        /// <summary>
        /// Invoke and InvokeRepeating run as entries in routines, so this also cancels them, unlike
        /// Unity, where StopAllCoroutines leaves pending invokes alone.
        /// </summary>
        public void StopAllCoroutines() => routines.Clear();
        public void Invoke(string method, float time) => StartCoroutine(Later(method, time, -1));
        public void InvokeRepeating(string method, float time, float rate) => StartCoroutine(Later(method, time, rate));
        public void CancelInvoke() => routines.RemoveAll(c => c.invoke != null);
        public void CancelInvoke(string method) => routines.RemoveAll(c => c.invoke == method);
        public bool IsInvoking(string method) => routines.Any(c => c.invoke == method);
        IEnumerator Later(string method, float time, float rate)
        {
            routines[routines.Count - 1].invoke = method;
            yield return new WaitForSeconds(time);
            do { Engine.Invoke(this, method); if (rate >= 0) yield return new WaitForSeconds(rate); } while (rate >= 0);
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal readonly Behaviour owner;
        internal string invoke;
        internal bool done;
        float wakeAt;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Coroutine(IEnumerator routine, Behaviour owner) { this.routine = routine; this.owner = owner; stack.Push(routine); }
        internal void Step()
        {
            if (done || Time.time < wakeAt) return;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                object cur = top.Current;
                if (cur is Coroutine c && !c.done) return;
                if (cur is AsyncOperation op && !op.isDone) return;
                if (cur is WWW w && !w.isDone) return;
                if (!top.MoveNext()) { stack.Pop(); continue; }
                cur = top.Current;
                if (cur is IEnumerator inner) { stack.Push(inner); continue; }
                if (cur is WaitForSeconds s) wakeAt = Time.time + s.seconds;
                return;
            }
            done = true;
            owner.routines.Remove(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// Only world position and rotation are restored when worldPositionStays is true, and
        /// localScale is left as it was, unlike Unity, which also keeps the world scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (p == null) Engine.Register(gameObject); else Engine.Unregister(gameObject);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree()));
        public Transform Find(string n)
        {
            string[] parts = n.Split('/');
            Transform t = this;
            foreach (string p in parts) { t = t?.children.FirstOrDefault(c => c.name == p || c.gameObject.name == p); }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
        public bool IsChildOf(Transform p) => this == p || (_parent != null && _parent.IsChildOf(p));

        public Matrix4x4 localToWorldMatrix => (_parent == null ? Matrix4x4.identity : _parent.localToWorldMatrix) * Matrix4x4.TRS(localPosition, localRotation, localScale);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint(p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint(p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public void Translate(Vector3 d) => Translate(d, Space.Self);
        public void Translate(Vector3 d, Space s) => position += s == Space.World ? d : TransformDirection(d);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(float x, float y, float z, Space s) => Translate(new Vector3(x, y, z), s);
        public void Rotate(Vector3 e) => Rotate(e, Space.Self);
        public void Rotate(Vector3 e, Space s)
        {
            Quaternion q = Quaternion.Euler(e);
            if (s == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(float x, float y, float z, Space s) => Rotate(new Vector3(x, y, z), s);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space s)
        {
            if (s == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
        public void LookAt(Vector3 target, Vector3 up) { if (target != position) rotation = Quaternion.LookRotation(target - position, up); }
        public void LookAt(Transform target) => LookAt(target.position);
    }

    public enum Space { World, Self }
}
