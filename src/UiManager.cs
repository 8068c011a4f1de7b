/*
 * Shows the level's HUD by switching icon objects on and off by index and writing score and time
 * text; the last instance awakened is the one other scripts reach through the static field.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The level's HUD: element, key and boost icons, the score and the time left.
/// </summary>
public class UiManager : MonoBehaviour
{
    public static UiManager instance;

    [Tooltip("By element index: water, fire, air, ice.")]
    [SerializeField] private GameObject[] elementIcons;
    /// <summary>
    /// An id past the array's end throws, as does any index below.
    /// </summary>
    [Tooltip("By key id.")]
    [SerializeField] private GameObject[] keyIcons;
    [SerializeField] private GameObject[] boostIcons;
    [SerializeField] private TMP_Text scoreTxt;
    [SerializeField] private TMP_Text timeTxt;

    private void Awake()
    {
        instance = this;
    }

    public void EnableElement(int index)
    {
        elementIcons[index].SetActive(true);
    }

    public void DisableElement(int index)
    {
        elementIcons[index].SetActive(false);
    }

    public void KeyCollected(int id)
    {
        keyIcons[id].SetActive(true);
    }

    public void EnableBoost(int index)
    {
        boostIcons[index].SetActive(true);
    }

    public void DisableBoost(int index)
    {
        boostIcons[index].SetActive(false);
    }

    public void UpdateScore(int score)
    {
        scoreTxt.text = $"Score: { score }";
    }

    public void UpdateTime(float timeLeft)
    {
        // 75.4 seconds shows 01:15, seconds truncated; hours are dropped, so 3600 shows 00:00.
        timeTxt.text = TimeSpan.FromSeconds(timeLeft).ToString(@"mm\:ss");
    }
}
