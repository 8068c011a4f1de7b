/*
 * Pickup objects hand a preset result to whatever collects them. Collect returns the configured
 * CollectEvent and fires OnCollect the first time it succeeds. After that, or whenever the
 * subclass check refuses, it returns a failed event of type none with value 0. CollectEvent
 * carries a success flag, a type and a numeric value that the collector interprets.
 */
using UnityEngine;
using UnityEngine.Events;

public enum CollectEventType
{
    none,
    score,
    key,
    speedBoost,
    win
}

[System.Serializable]
public class CollectEvent
{ 
    [SerializeField] private CollectEventType _eventType;
    [SerializeField] private float _value;
    /// <summary>
    /// Events set up in the inspector default to success, while the constructor defaults to
    /// failure.
    /// </summary>
    [SerializeField] private bool _success = true;

    public CollectEvent(bool success = false, CollectEventType eventType = CollectEventType.none, float value = 0){
        Success = success;
        EventType = eventType;
        Value = value;
    }

    public bool Success
    {
        get 
        {
            return _success;
        }
        private set 
        {
            _success = value;
        }
    }

    public CollectEventType EventType
    {
        get 
        {
            return _eventType;
        }
        private set 
        {
            _eventType = value;
        }
    }

    public float Value
    {
        get 
        {
            return _value;
        }
        private set 
        {
            _value = value;
        }
    }
}

public class Collectable : MonoBehaviour
{
    [SerializeField] private CollectEvent collectEvent;
    [SerializeField] private UnityEvent OnCollect;
    private bool isCollected;

    public CollectEvent CollectEvent{get => collectEvent;}

    public CollectEvent Collect(Collector collector){
        
        if(isCollected)
        {
            // Once collected, later triggers get a failure, so nothing is counted twice.
            return new CollectEvent(false, CollectEventType.none, 0f);
        }

        if(!CollectAvailable(collector))
        {
            return new CollectEvent(false, CollectEventType.none, 0f);
        }

        // The flag is set before listeners run, so a nested Collect during OnCollect is refused.
        isCollected = true;
        OnCollect?.Invoke();

        return collectEvent;
    }

    /// <summary>
    /// Subclasses override this to gate collection, for example on the collector's keys. A refusal
    /// leaves isCollected false, so the pickup can be taken later.
    /// </summary>
    protected virtual bool CollectAvailable(Collector collector)
    {
        return true;
    }
}
