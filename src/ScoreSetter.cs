/*
 * Formats a score and passes the text to wired listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScoreSetter : MonoBehaviour
{
    [SerializeField] private string result = "Score: {0}";
    [SerializeField] private UnityEvent<string> OnScoreUpdate;

    public void UpdateScore(float newScore)
    {
        // With the default format, 12.5 becomes "Score: 12.5".
        OnScoreUpdate?.Invoke(string.Format(result, newScore));
    }
}
