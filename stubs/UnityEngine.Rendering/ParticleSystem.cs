// Stand-in for UnityEngine.ParticleSystem (Unity engine): plays from the start, as with Play On
// Awake, and stays alive until Stop; no particles are simulated.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_IsPlaying = true;

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public bool IsAlive()
        {
            return m_IsPlaying;
        }
    }
}
