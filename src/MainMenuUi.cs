/*
 * Keeps one persistent menu controller that switches between the main, lose and win panels. Each
 * Enable method returns early if its own panel is already active, fires the disable events of the
 * other two panels, then fires its own enable event. The script never activates or deactivates
 * panels itself. It only reads activeInHierarchy, so the inspector-wired events must toggle the
 * panels for these guards to work.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class MainMenuUi : MonoBehaviour
{
    public static MainMenuUi instance;

    [SerializeField] private GameObject mainMenu;
    [SerializeField] private GameObject loseMenu;
    [SerializeField] private GameObject winMenu;
    [SerializeField] private TMP_Text loseScoreTxt;
    [SerializeField] private TMP_Text winScoreTxt;
    [SerializeField] private TMP_Text winTimeTxt;
    [SerializeField] private UnityEvent OnEnableMain;
    [SerializeField] private UnityEvent OnDisableMain;
    [SerializeField] private UnityEvent OnEnableLose;
    [SerializeField] private UnityEvent OnDisableLose;
    [SerializeField] private UnityEvent OnEnableWin;
    [SerializeField] private UnityEvent OnDisableWin;
    
    private void Awake()
    {
        // The first instance survives scene loads, and any later copy, such as one in a reloaded
        // scene, destroys its own object.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        
        } else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void EnableMain()
    {
        if ( mainMenu.activeInHierarchy) { return; }
        DisableWin();
        DisableLose();
        OnEnableMain?.Invoke();
    }
    
    public void EnableLose(int score)
    {
        if ( loseMenu.activeInHierarchy) { return; }
        loseScoreTxt.text = $"Score: { score }";
        DisableMain();
        DisableWin();
        OnEnableLose?.Invoke();
    }

    public void EnableWin(int score, float usedTime)
    {
        if ( winMenu.activeInHierarchy) { return; }
        winScoreTxt.text = $"Score: { score }";
        // The mm\:ss format shows only the minutes and seconds components, so 75.4 seconds gives
        // "01:15" and any hours are dropped.
        TimeSpan timeSpan = TimeSpan.FromSeconds(usedTime);
        winTimeTxt.text = "Time: " + timeSpan.ToString(@"mm\:ss");
        DisableMain();
        DisableLose();
        OnEnableWin?.Invoke();
    }

    public void DisableMain()
    {
        if (!mainMenu.activeInHierarchy) { return; }
        OnDisableMain?.Invoke();
    }
    
    public void DisableLose()
    {
        if (!loseMenu.activeInHierarchy) { return; }
        OnDisableLose?.Invoke();
    }
    
    public void DisableWin()
    {
        if (!winMenu.activeInHierarchy) { return; }
        OnDisableWin?.Invoke();
    }
}
