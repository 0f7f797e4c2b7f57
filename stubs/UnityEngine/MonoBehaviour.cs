// Engine stand-in: Unity's MonoBehaviour: messages found by name (private or public), Invoke,
// InvokeRepeating, CancelInvoke and coroutines, all run by the PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_OnEnableCalled;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (s_Methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && (m == null || candidate.GetParameters().Length > m.GetParameters().Length)) m = candidate;
                }
            }
            s_Methods[key] = m;
            return m;
        }

        // Sends a message by name; a message that returns IEnumerator runs as a coroutine, as in Unity.
        internal void Send(string name, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return;
            object result;
            try
            {
                result = m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }

        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Send("Awake");
                if (m_Destroyed || !m_GameObject.m_Live) return;
            }
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            StopAllCoroutines();
            m_Coroutines.Clear();
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Send("OnDisable");
            }
        }

        internal override void OnEnabledChanged()
        {
            if (!m_GameObject.m_Live) return;
            if (m_Enabled && !m_OnEnableCalled)
            {
                m_OnEnableCalled = true;
                Send("OnEnable");
            }
            else if (!m_Enabled && m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Send("OnDisable");
            }
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (m_OnEnableCalled)
            {
                m_OnEnableCalled = false;
                Send("OnDisable");
            }
            if (m_Awoken) Send("OnDestroy");
            StopAllCoroutines();
            PlayerLoop.CancelInvokes(this, null);
            base.DestroyNow();
        }

        /// <summary>
        /// In this stub a method name that matches nothing is skipped without a message, because
        /// Send returns when FindMethod finds no method. Unity instead logs an error that the
        /// method couldn't be called.
        /// </summary>
        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines) c.m_Done = true;
        }
    }
}
