// Engine stand-in: Unity's AudioSource and AudioClip, and ParticleSystem with its renderer: they keep
// their state and make no sound and no particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        // Host side: every clip this source was asked to play, in order, for the host to read.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = clip != null;
            if (clip != null) played.Add(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { if (oneShot != null) played.Add(oneShot); }
    }

    public class ParticleSystem : Component
    {
        // A particle system comes with its renderer, as in Unity.
        internal override void OnAdded() { if (GetComponent<ParticleSystemRenderer>() == null) gameObject.AddComponent<ParticleSystemRenderer>(); }

        bool m_Emitting = true;
        public bool isPlaying { get; private set; } = true;
        public bool isStopped { get { return !isPlaying; } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.m_Emitting; } set { m_System.m_Emitting = value; } }
        }
    }

    public class ParticleSystemRenderer : Renderer { }
}
