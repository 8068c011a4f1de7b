/*
 * Reacts to entering a Collectable trigger. It asks the collectable for its CollectEvent and then
 * applies it by type: adding rounded score, recording a key id, passing a speed boost value to
 * listeners, or telling the Timer the game is won. It then plays a pickup sound. Score and key
 * changes are forwarded to UnityEvent listeners and to the UI manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Collector : MonoBehaviour
{
    [SerializeField] private Timer timer;

    [Tooltip("Whenever something is collected succesfully.")]
    [SerializeField] private UnityEvent OnCollect;

    [Tooltip("Passes the new total score.")]
    [SerializeField] private UnityEvent<int> OnScore;

    [Tooltip("Passes the new key id. -1 if keys are cleared.")]
    [SerializeField] private UnityEvent<int> OnKey;

    [Tooltip("Passes the new key id. -1 if keys are cleared.")]
    [SerializeField] private UnityEvent<float> OnSpeedBoost;

    private int totalScore;
    public int TotalScore { get => totalScore; }

    private List<int> keys = new List<int>();
    public List<int> Keys { get => keys; }

    

    [Header("Sound Effects")]
    public AudioClip pickUpSound;


    private void OnTriggerEnter(Collider other)
    {
        Collectable col = other.GetComponent<Collectable>();

        if(col == null)
        {
            return;
        }

        CollectEvent evt = col.Collect(this);

        // Failed events have type none, so they only skip OnCollect and the type handling; the
        // pickup sound below still plays for any Collectable touched.
        if(evt.Success)
        {
            OnCollect?.Invoke();
        }

        if(evt.EventType == CollectEventType.score)
        {
            // Values are floats and are rounded; for example 2.6 adds 3 points.
            AddScore(Mathf.RoundToInt(evt.Value));
        }
        else if(evt.EventType == CollectEventType.key)
        {
            AddKey(Mathf.RoundToInt(evt.Value));
        }
        else if (evt.EventType == CollectEventType.speedBoost)
        {
            OnSpeedBoost?.Invoke( evt.Value);

        }
        else if (evt.EventType == CollectEventType.win)
        {
            // Requires the timer field to be assigned.
            timer.WinGame();

        }

        AudioManager.Instance.PlaySound(transform.position, pickUpSound);
    }

    public void AddScore(int amount)
    {
        totalScore += amount;
        OnScore?.Invoke(totalScore);
        UiManager.instance?.UpdateScore(totalScore);
    }

    public void AddKey(int id)
    {
        // Removing first keeps each id in the list at most once and moves a re-collected id to the
        // end.
        keys.Remove(id);
        keys.Add(id);
        UiManager.instance?.KeyCollected(id);
        OnKey?.Invoke(id);
    }

    public void ResetCollection()
    {
        // Clears score and keys and notifies listeners with 0 and -1, without calling the UI
        // manager.
        totalScore = 0;
        OnScore?.Invoke(totalScore);

        keys.Clear();
        OnKey?.Invoke(-1);
    }
}
