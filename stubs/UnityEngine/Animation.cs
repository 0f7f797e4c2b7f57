// Engine stand-in: Unity's Animator as a parameter store and a current state whose normalized time
// advances with time and speed (each state lasts one second); controllers are plain assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime { get; internal set; }

        // The state's own name, or its path on the base layer.
        public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        string m_State = "";
        float m_Time;

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        public bool isInitialized { get { return m_Enabled && gameObject.activeInHierarchy; } }

        T Get<T>(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) ? (T)v : default(T);
        }

        public float GetFloat(string name) { return Get<float>(name); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters[name] = false; }

        // Plays a state; playing the state that already plays goes on from where it is, unless a time is given.
        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int dot = stateName.LastIndexOf('.');
            if (dot >= 0) stateName = stateName.Substring(dot + 1);
            if (!float.IsNegativeInfinity(normalizedTime)) m_Time = normalizedTime;
            else if (stateName != m_State) m_Time = 0f;
            m_State = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_Name = m_State, normalizedTime = m_Time };
        }

        public bool IsInTransition(int layerIndex) { return false; }

        internal void Tick(float deltaTime)
        {
            if (m_Enabled && gameObject.activeInHierarchy) m_Time += deltaTime * speed;
        }
    }
}
