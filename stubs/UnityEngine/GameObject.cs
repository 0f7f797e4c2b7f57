// Engine stand-in: Unity's GameObject: components, activation, tags and layers, Find. A scene object
// is in the scene's list; a prefab (PlayerLoop.Prefab) is an asset: it gets no messages and Find does
// not see it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_Scene = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Live;
        internal bool m_IsAsset;
        internal bool m_DontDestroy;
        Transform m_Transform;

        /// <summary>
        /// Any string is kept as the tag here. Unity throws when a tag is set that is not defined
        /// in its tag list.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here. Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_Scene.Add(this);
            m_Live = true;
            foreach (Type t in components) AddComponent(t);
        }

        GameObject(bool asset)
        {
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_IsAsset = asset;
        }

        internal static GameObject NewAsset(string name) { return new GameObject(true) { name = name }; }

        internal static List<GameObject> SceneObjects() { return new List<GameObject>(s_Scene); }

        internal static void ClearScene() { s_Scene.Clear(); }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Refresh();
        }

        // Brings every object of this hierarchy to the state its activation now asks for: Awake and
        // OnEnable on becoming active, OnDisable (and its coroutines stopped) on becoming inactive.
        internal void Refresh()
        {
            bool active = activeInHierarchy;
            if (active != m_Live)
            {
                m_Live = active;
                foreach (Component c in m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed) continue;
                    if (active) mb.Activate();
                    else mb.Deactivate();
                }
            }
            foreach (Transform child in m_Transform.Children()) child.gameObject.Refresh();
        }

        // Puts a new copy (Instantiate) into the scene.
        internal void Enter(bool active)
        {
            foreach (Transform t in m_Transform.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.m_IsAsset = false;
                s_Scene.Add(t.gameObject);
            }
            m_ActiveSelf = active;
            Refresh();
        }

        internal GameObject CopyHierarchy(Dictionary<object, object> map)
        {
            var copy = new GameObject(false) { name = name, tag = tag, layer = layer, m_ActiveSelf = m_ActiveSelf };
            map[this] = copy;
            map[m_Transform] = copy.m_Transform;
            copy.m_Transform.CopyLocal(m_Transform);
            foreach (Component c in m_Components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_GameObject = copy;
                copy.m_Components.Add(cc);
                map[c] = cc;
                if (cc is MonoBehaviour) PlayerLoop.Register((MonoBehaviour)cc);
            }
            foreach (Transform child in m_Transform.Children())
            {
                GameObject childCopy = child.gameObject.CopyHierarchy(map);
                childCopy.m_Transform.SetParent(copy.m_Transform, false);
            }
            return copy;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.OnAdded();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) PlayerLoop.Register(mb);
            if (mb != null && m_Live) mb.Activate();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_IsAsset) return;
            if (!includeInactive && m_IsAsset && !m_ActiveSelf) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.Children()) child.gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && !m_IsAsset) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            bool path = name.Contains("/");
            foreach (GameObject go in s_Scene)
            {
                if (!go.activeInHierarchy) continue;
                if (!path && go.name == name) return go;
                if (path && go.PathEndsWith(name)) return go;
            }
            return null;
        }

        bool PathEndsWith(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            Transform t = m_Transform;
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != parts[i]) return false;
            }
            return !rooted || t == null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in s_Scene) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return s_Scene.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            foreach (Transform child in m_Transform.Children()) child.gameObject.DestroyNow();
            if (m_Live)
            {
                m_Live = false;
                foreach (Component c in m_Components) if (c is MonoBehaviour) ((MonoBehaviour)c).Deactivate();
            }
            m_Transform.Detach();
            foreach (Component c in m_Components.ToArray()) c.DestroyNow();
            s_Scene.Remove(this);
            m_Destroyed = true;
        }
    }
}
