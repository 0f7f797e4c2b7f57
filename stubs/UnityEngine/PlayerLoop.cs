// Engine stand-in: the player loop, the host's one entry that advances the game by frames. Each frame:
// Start for new scripts, FixedUpdate at the fixed step (then the physics step), Update, due Invokes,
// coroutines, LateUpdate, rendering (OnWillRenderObject, OnGUI), end-of-frame coroutines, then the
// destroys that are due.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal enum Phase { Update, EndOfFrame }

        sealed class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
        }

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();

        // The length of one frame, in seconds, when the host gives none.
        public static float frameTime = 1f / 60f;

        public static GameObject Prefab(string name) { return GameObject.NewAsset(name); }

        // Advances the game by the given number of frames.
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame(frameTime);
        }

        // Advances the game by frames until the given number of seconds of game time have passed.
        public static void Run(float seconds)
        {
            double end = Time.s_Time + seconds - 1e-4;
            while (Time.s_Time < end) Frame(frameTime);
        }

        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.s_Time += Time.deltaTime;
            Time.s_SinceLevelLoad += Time.deltaTime;

            Input.NextFrame();
            UnityEngine.SceneManagement.SceneManager.Tick();
            CallStarts();
            float frameDelta = Time.deltaTime;
            while (Time.timeScale > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                Send("FixedUpdate");
                Physics.Simulate();
                Physics2D.Simulate();
                Time.s_InFixedStep = false;
            }
            Time.deltaTime = frameDelta;

            CallStarts();
            Send("Update");
            RunInvokes();
            RunCoroutines(Phase.Update);
            foreach (GameObject go in GameObject.SceneObjects())
            {
                foreach (Animator a in go.GetComponents<Animator>()) a.Tick(Time.deltaTime);
                foreach (AI.NavMeshAgent agent in go.GetComponents<AI.NavMeshAgent>()) agent.Tick(Time.deltaTime);
            }
            Send("LateUpdate");
            Render();
            GUI.shown.Clear();
            Send("OnGUI");
            RunCoroutines(Phase.EndOfFrame);
            RunDestroys();
            foreach (Action after in s_AfterDestroys.ToArray()) after();
            s_AfterDestroys.Clear();
        }

        static readonly List<Action> s_AfterDestroys = new List<Action>();

        // Runs the action at the end of this frame, after its destroys (a scene load).
        internal static void AfterDestroys(Action action) { s_AfterDestroys.Add(action); }

        // Host side, as the editor's scene view: OnDrawGizmos to every script in play, and
        // OnDrawGizmosSelected to the scripts on the selected object.
        public static void DrawGizmos(GameObject selected)
        {
            foreach (MonoBehaviour mb in Running())
            {
                mb.Send("OnDrawGizmos");
                if (mb.gameObject == selected) mb.Send("OnDrawGizmosSelected");
            }
        }

        // Clears the scene, the clock and every pending call, so that the next test starts anew.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.SceneObjects()) go.DestroyNow();
            GameObject.ClearScene();
            s_Behaviours.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            Time.Reset();
            Debug.rays.Clear();
            Physics.Clear();
            Physics2D.Clear();
            Input.Clear();
            Resources.Clear();
            UnityEngine.SceneManagement.SceneManager.Clear();
            Shader.Clear();
            s_AfterDestroys.Clear();
        }

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        static IEnumerable<MonoBehaviour> Running()
        {
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.m_Live) yield return mb;
            }
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.m_Enabled || !mb.m_GameObject.m_Live) continue;
                mb.m_Started = true;
                mb.Send("Start");
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.m_Live) mb.Send(message);
            }
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                foreach (Coroutine c in mb.m_Coroutines.ToArray())
                {
                    if (!mb.m_Destroyed && c.Ready(phase)) c.Advance();
                }
                mb.m_Coroutines.RemoveAll(c => c.m_Done);
            }
        }

        // Nothing is drawn; each enabled camera still tells the scripts on objects with an enabled
        // renderer that they are about to be rendered.
        static void Render()
        {
            List<GameObject> objects = GameObject.SceneObjects();
            int cameras = 0;
            foreach (GameObject go in objects)
            {
                if (go.m_Live) cameras += go.GetComponents<Camera>().Length - System.Array.FindAll(go.GetComponents<Camera>(), c => !c.enabled).Length;
            }
            for (int i = 0; i < cameras; i++)
            {
                foreach (GameObject go in objects)
                {
                    if (!go.m_Live || !System.Array.Exists(go.GetComponents<Renderer>(), r => r.enabled)) continue;
                    foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    {
                        if (mb.m_Enabled && !mb.m_Destroyed) mb.Send("OnWillRenderObject");
                    }
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeCall { target = target, method = method, time = Time.now + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(c => c.target == target && (method == null || c.method == method));
        }

        static void RunInvokes()
        {
            // Due calls run in the order of their times, as Unity's delayed calls do.
            var due = s_Invokes.FindAll(c => c.time <= Time.now);
            due.Sort((a, b) => a.time != b.time ? a.time.CompareTo(b.time) : s_Invokes.IndexOf(a).CompareTo(s_Invokes.IndexOf(b)));
            foreach (InvokeCall call in due)
            {
                if (!s_Invokes.Contains(call)) continue;
                if (call.target.m_Destroyed)
                {
                    s_Invokes.Remove(call);
                    continue;
                }
                if (call.repeat > 0f) call.time += call.repeat;
                else s_Invokes.Remove(call);
                call.target.Send(call.method);
            }
        }

        internal static void ScheduleDestroy(Object obj, double time)
        {
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, time));
        }

        static void RunDestroys()
        {
            foreach (var pair in s_Destroys.ToArray())
            {
                if (pair.Value > Time.now) continue;
                s_Destroys.Remove(pair);
                pair.Key.DestroyNow();
            }
        }
    }

    // The clock is kept in double, so that it does not drift; inside the fixed step (FixedUpdate and the
    // physics messages) Time.time is Time.fixedTime, as in Unity.
    public static class Time
    {
        internal static double s_Time, s_FixedTime, s_SinceLevelLoad;
        internal static bool s_InFixedStep;

        internal static double now { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float fixedTime { get { return (float)s_FixedTime; } }
        public static float fixedDeltaTime { get; set; }
        public static float timeScale { get; set; }
        public static float timeSinceLevelLoad { get { return (float)s_SinceLevelLoad; } }
        public static int frameCount { get; internal set; }

        static Time() { Reset(); }

        internal static void Reset()
        {
            s_Time = s_FixedTime = s_SinceLevelLoad = 0;
            s_InFixedStep = false;
            deltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
