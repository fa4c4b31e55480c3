/*
 * Moves this object toward a position that a callback returns anew each frame, and calls a
 * completion callback once before removing the component. TraceTo must run first to start Update's
 * tracing; if the object is already close enough, it completes at once.
 */
using UnityEngine;

public class TraceModule : MonoBehaviour {
    
    public delegate Vector3 GetTracePos();
    public delegate void OnComplete();
    public delegate void OnTraceUpdate();

    private GetTracePos onTracePos;
    private OnComplete onComplete;
    private OnTraceUpdate onTraceUpdate;
    private bool IsTracing = false;

    private float smooth;

    public void TraceTo(GetTracePos _pos, OnComplete _complete, OnTraceUpdate _update, float fTime)
    {

        if (IsArrived(_pos() ) )
        {
            _complete();
            Destroy(this);
            return;
        }

        onTraceUpdate = _update;
        onTracePos = _pos;
        onComplete = _complete;
        IsTracing = true;
        smooth = 5f;
    }

    bool IsArrived(Vector3 pos)
    {
        // Arrival means within 0.1 units of the target.
        if ( (pos - transform.position).magnitude <= 0.1f )
        {
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update () {
        if (!IsTracing)
        {
            return;
        }

        // A zero vector from the callback counts as the target being gone, so the trace ends.
        if ( onTracePos() == Vector3.zero || IsArrived( onTracePos() ) )
        {
            if (onComplete != null)
            {
                onComplete();
            }

            IsTracing = false;
            DestroyImmediate(this);
            return;
        }
        // Each frame covers a fraction of the remaining distance: at deltaTime 0.02 that is 0.02 ×
        // 5 = 0.1, or 10%.
        transform.position = Vector3.Lerp( transform.position , onTracePos(), Time.deltaTime * smooth);

        if (onTraceUpdate != null)
        {
            onTraceUpdate();
        }
    }
}
