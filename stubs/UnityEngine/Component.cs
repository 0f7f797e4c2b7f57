// Engine stand-in: Unity's Component and Behaviour.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Components forward name, tag and component lookups to their game object; Behaviour calls
    /// OnEnabledChanged only when enabled really changes, and a destroyed component leaves the
    /// component list of a game object not itself destroyed.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public new string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public bool CompareTag(string t) { return m_GameObject.tag == t; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Array.FindAll(m_GameObject.GetComponentsInChildren<Component>(includeInactive), type.IsInstanceOfType);
        }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        // Called once the component sits on its game object, before Awake.
        internal virtual void OnAdded() { }

        internal override void DestroyNow()
        {
            m_Destroyed = true;
            if (!m_GameObject.m_Destroyed) m_GameObject.m_Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                OnEnabledChanged();
            }
        }

        internal virtual void OnEnabledChanged() { }
    }
}
