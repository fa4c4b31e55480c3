// Stand-in for GoKit's positionTo tween: moves a transform to a world position over a duration of
// simulated time, driven by a small behaviour on the same GameObject that the frame loop updates.
using System;
using UnityEngine;

public static class GoKitExtensions
{
    public static void positionTo(this Transform self, float duration, Vector3 endValue)
    {
        GoPositionTween tween = self.GetComponent<GoPositionTween>();
        if (tween == null)
            tween = self.gameObject.AddComponent<GoPositionTween>();
        tween.Begin(duration, endValue);
    }
}

// Moves its transform from where it was when Begin was called to the end position; a move is
// dropped when the GameObject is deactivated.
public class GoPositionTween : MonoBehaviour
{
    [NonSerialized] private bool m_Running;
    [NonSerialized] private Vector3 m_Start;
    [NonSerialized] private Vector3 m_End;
    [NonSerialized] private float m_StartTime;
    [NonSerialized] private float m_Duration;

    public void Begin(float duration, Vector3 endValue)
    {
        m_Start = transform.position;
        m_End = endValue;
        m_StartTime = Time.time;
        m_Duration = duration;
        m_Running = true;
    }

    void Update()
    {
        if (!m_Running)
            return;

        float t = m_Duration > 0f ? Mathf.Clamp01((Time.time - m_StartTime) / m_Duration) : 1f;
        transform.position = Vector3.Lerp(m_Start, m_End, t);
        if (t >= 1f)
            m_Running = false;
    }

    void OnDisable()
    {
        m_Running = false;
    }
}
