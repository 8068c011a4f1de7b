/*
 * Runs the level countdown and ends the game. It takes the time limit from the level manager's
 * current level and ticks down each frame while running. When the time reaches zero or Escape is
 * pressed, it freezes time and shows the lose screen with the collector's score. WinGame does the
 * same with the win screen and the elapsed time. It also keeps its own score and a high score
 * saved in PlayerPrefs.
 */
using UnityEngine;
using TMPro;

public class Timer : MonoBehaviour
{
    [SerializeField] private Collector collector;
    public float totalTime = 60f;

    private float currentTime;
    private bool isRunning = false;

    private int currentScore = 0;
    private int highScore = 0;
    private const string HighScoreKey = "HighScore";

    [SerializeField] private TMP_Text scoreTxt;
    [SerializeField] private TMP_Text highScoreTxt;

    void Start()
    {
        // ResetTimer leaves the timer stopped, so StartTimer must follow. It also needs
        // LevelManager.instance with a current level.
        ResetTimer();
        LoadHighScore();
        UpdateScoreDisplay();
        UpdateHighScoreDisplay();
        StartTimer();
    }

    void Update()
    {
        if (isRunning)
        {
            currentTime -= Time.deltaTime;

            // Clamping keeps the display from going negative; for example 0.01 left minus a 0.02
            // frame shows 0.
            if (currentTime <= 0)
            {
                currentTime = 0;
                isRunning = false;
                OnTimerComplete();
            }

            UpdateTimerDisplay();
        }

        // Escape is checked outside isRunning, so it ends the game even after the timer has
        // stopped.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameOver();
        }
    }

    void UpdateTimerDisplay()
    {
        UiManager.instance?.UpdateTime(currentTime);
    }

    void UpdateScoreDisplay()
    {
        scoreTxt.text = $"Score: { currentScore }";
    }

    void UpdateHighScoreDisplay()
    {
        highScoreTxt.text = $"High Score: { highScore }";
    }

    public void AddScore(int points)
    {
        currentScore += points;
        UpdateScoreDisplay();

        // Checked on every add, so the saved high score rises during play, not only at the end.
        if (currentScore > highScore)
        {
            highScore = currentScore;
            UpdateHighScoreDisplay();
            SaveHighScore();
        }
    }

    void LoadHighScore()
    {
        highScore = PlayerPrefs.GetInt(HighScoreKey, 0);
    }

    void SaveHighScore()
    {
        PlayerPrefs.SetInt(HighScoreKey, highScore);
        PlayerPrefs.Save();
    }

    public void StartTimer()
    {
        isRunning = true;
    }

    public void PauseTimer()
    {
        isRunning = false;
    }

    public void ResumeTimer()
    {
        isRunning = true;
    }

    public void ResetTimer()
    {
        totalTime = LevelManager.instance.CurrentLevel.LevelTime;
        currentTime = totalTime;
        currentScore = 0;
        isRunning = false;
        UpdateTimerDisplay();
        UpdateScoreDisplay();
    }

    void OnTimerComplete()
    {
        Debug.Log("Time's up! Game Over!");
        GameOver();
    }

    void GameOver()
    {
        // timeScale 0 halts scaled time and physics; RestartGame sets it back to 1.
        Time.timeScale = 0;
        MainMenuUi.instance?.EnableLose(collector.TotalScore);
        UiManager.instance?.gameObject.SetActive(false);
    }

    public void RestartGame()
    {
        Time.timeScale = 1;
        LevelManager.instance?.ReplayLevel();
    }

    public void WinGame()
    {
        Time.timeScale = 0;
        // Elapsed time is totalTime minus what remains; for example 60 minus 42.5 gives 17.5
        // seconds.
        MainMenuUi.instance?.EnableWin(collector.TotalScore, totalTime - currentTime);
        UiManager.instance?.gameObject.SetActive(false);
    }
}
