// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip (Unity engine legacy
// animation): clips added by name, and which of them plays; no curves are sampled.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public bool enabled;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> m_States = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.Add(new AnimationState { name = newName });
        }

        // Plays the named clip and stops the others; false when there is no such clip.
        public bool Play(string animation)
        {
            AnimationState played = null;
            foreach (AnimationState state in m_States)
            {
                state.enabled = state.name == animation;
                if (state.enabled)
                    played = state;
            }
            return played != null;
        }

        public bool IsPlaying(string name)
        {
            foreach (AnimationState state in m_States)
            {
                if (state.name == name)
                    return state.enabled;
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.GetEnumerator();
        }
    }
}
