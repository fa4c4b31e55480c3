/*
 * Deactivates its own GameObject DestroyTime seconds after each enable; OnEnable restarts the
 * timer, so every reactivation hides it again after the same delay.
 */
using UnityEngine;

public class DelayHide : MonoBehaviour 
{
    public float DestroyTime = 0.0f;
    private float _startTime = 0.0f;
    private bool _isHided = false;

    void OnEnable()
    {
        _startTime = Time.time;
        _isHided = false;
    }
	
	// Update is called once per frame
    void Update()
    {
        if (_isHided == false && Time.time - _startTime >= DestroyTime)
        {
            gameObject.SetActive(false);
            _isHided = true;
        }
    }
}
