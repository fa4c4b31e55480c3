/*
 * Destroys DestroyTarget, or its own GameObject when none is set, once DestroyTime seconds of
 * Time.time have passed since start or enable. Before destroying, it sends DestroyCallbackMethod
 * to DestroyCallbackTarget.
 */
using UnityEngine;

public class DelayDestroy : MonoBehaviour 
{
    public float DestroyTime = 0.0f;
	public GameObject DestroyTarget;
    private float _startTime = 0.0f;
    private bool _isDestroyed = false;
    public GameObject DestroyCallbackTarget;
    public string DestroyCallbackMethod; 

    // Use this for initialization
    void Start()
    {
        _startTime = Time.time;
        _isDestroyed = false;
    }

    void OnEnable()
    {
        _startTime = Time.time;
        _isDestroyed = false;
    }
	
	// Update is called once per frame
    void Update()
    {
        if (_isDestroyed == false && Time.time - _startTime >= DestroyTime)
        {
            if (DestroyCallbackTarget != null)
            {
                DestroyCallbackTarget.SendMessage(DestroyCallbackMethod);
            }

			Destroy(DestroyTarget != null ? DestroyTarget : gameObject);
            DestroyCallbackTarget = null;

            // The flag keeps this from firing again, because Destroy takes effect only at the end
            // of the frame and a separate target leaves this component alive.
            _isDestroyed = true;
        }
    }
}
