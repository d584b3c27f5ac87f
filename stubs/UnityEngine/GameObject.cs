// Stand-in for the Unity engine (UnityEngine): GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_dontDestroy;
        internal bool m_isAsset;
        Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_isAsset = Engine.CreatingAssets;
            bool rect = components.Contains(typeof(RectTransform));
            m_transform = rect ? new RectTransform() : new Transform();
            Attach(m_transform);
            if (!m_isAsset) Engine.Register(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag, and CompareTag only compares strings. In Unity,
        /// assigning or comparing a tag that is not defined in the Tag Manager gives an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer, while Unity rejects a layer outside 0 to 31 with an
        /// error.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && !m_isAsset && m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was == now) return;
            if (now) Activate(); else Deactivate();
        }

        /// <summary>Awake and OnEnable, in tree order, for what is newly active.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (var c in m_components.ToArray()) if (c is Behaviour b) b.Wake();
            foreach (var child in m_transform.Children()) child.gameObject.Activate();
        }

        internal void Deactivate()
        {
            foreach (var child in m_transform.Children()) if (child.gameObject.m_activeSelf) child.gameObject.Deactivate();
            foreach (var c in m_components.ToArray()) if (c is Behaviour b) b.Sleep(true);
        }

        void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_transform;
            if (type == typeof(RectTransform))
            {
                if (m_transform is RectTransform r) return r;
                var rt = new RectTransform();
                rt.m_gameObject = this;
                m_components[m_components.IndexOf(m_transform)] = rt;
                rt.TakeOver(m_transform);
                m_transform = rt;
                return rt;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rtype in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rtype != null && GetComponent(rtype) == null) AddComponent(rtype);
            // DisallowMultipleComponent is not checked, so a second instance of such a type is
            // added. Unity refuses to add it and returns null.
            var comp = (Component)Activator.CreateInstance(type, true);
            Attach(comp);
            if (activeInHierarchy && comp is Behaviour b) b.Wake();
            return comp;
        }

        internal void RemoveComponent(Component c) { m_components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
        public Component GetComponent(string type) { return m_components.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return m_components.Where(c => type.IsInstanceOfType(c) && c).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return Walk(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Walk(includeInactive).SelectMany(g => g.GetComponents(typeof(T))).Cast<T>().ToArray();
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        /// <summary>
        /// Parents are searched whether they are active or not. Unity's GetComponentInParent
        /// without includeInactive skips inactive objects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>This object and its descendants in depth-first order; inactive ones only when asked.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_isAsset) yield break;
            yield return this;
            foreach (var child in m_transform.Children())
                if (includeInactive || child.gameObject.m_activeSelf)
                    foreach (var g in child.gameObject.Walk(includeInactive)) yield return g;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in Engine.SceneObjects())
                    if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        var t = go.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !c) continue;
                var m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Engine.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void OnDestroyNow()
        {
            foreach (var child in m_transform.Children().ToArray()) Engine.DestroyNow(child.gameObject);
            foreach (var c in m_components.ToArray()) if (c is Behaviour b) b.Sleep(false);
            foreach (var c in m_components.ToArray()) { if (c is Behaviour b) b.Kill(); else c.m_destroyed = true; }
            m_transform.SetParentRaw(null);
            Engine.Unregister(this);
            base.OnDestroyNow();
        }

        /// <summary>Copies this tree (objects and components, fields not yet copied) into the scene, inactive until Activate.</summary>
        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            bool saved = Engine.CreatingAssets;
            Engine.CreatingAssets = false;
            try
            {
                var go = new GameObject(name, m_transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
                go.tag = tag; go.layer = layer; go.m_activeSelf = m_activeSelf;
                map[this] = go; map[m_transform] = go.m_transform;
                foreach (var c in m_components)
                {
                    if (c is Transform) continue;
                    var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(nc);
                    if (c is Behaviour b) ((Behaviour)nc).m_enabled = b.m_enabled;
                    map[c] = nc;
                }
                foreach (var child in m_transform.Children())
                    child.gameObject.CloneTree(map).m_transform.SetParentRaw(go.m_transform);
                return go;
            }
            finally { Engine.CreatingAssets = saved; }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject?.transform; } }
        public override string name { get { return m_gameObject?.name; } set { if (m_gameObject != null) m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken, m_onEnabled, m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_gameObject == null || !m_gameObject.activeInHierarchy) return;
                if (value) Wake(); else Sleep(false);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }

        /// <summary>Awake once, then OnEnable when enabled.</summary>
        internal void Wake()
        {
            if (m_destroyed) return;
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.Invoke(this, "Awake");
                if (m_destroyed || !m_gameObject.activeInHierarchy) return;
            }
            if (m_enabled && !m_onEnabled)
            {
                m_onEnabled = true;
                Engine.Invoke(this, "OnEnable");
            }
        }

        internal void Sleep(bool deactivating)
        {
            if (m_onEnabled)
            {
                m_onEnabled = false;
                Engine.Invoke(this, "OnDisable");
            }
            if (deactivating && this is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal void Kill()
        {
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (m_awoken) Engine.Invoke(this, "OnDestroy");
            m_destroyed = true;
        }

        internal override void OnDestroyNow()
        {
            Sleep(false);
            Kill();
            m_gameObject?.RemoveComponent(this);
        }
    }
}
