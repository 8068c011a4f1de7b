using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    private LevelSettings currentLevel;
    public LevelSettings CurrentLevel { get => currentLevel; }

    private void Awake()
    {
        // Kept across scene loads like MainMenuUi; duplicates from reloading the menu destroy
        // themselves.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void PlayLevel(LevelSettings level)
    {
        currentLevel = level;
        // Game over and a win froze time.
        Time.timeScale = 1;
        MainMenuUi.instance?.DisableMain();
        MainMenuUi.instance?.DisableLose();
        MainMenuUi.instance?.DisableWin();
        SceneManager.LoadScene(level.SceneName, LoadSceneMode.Single);
    }

    public void ReplayLevel()
    {
        PlayLevel(currentLevel);
    }
}
