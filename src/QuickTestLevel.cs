/*
 * Sends play back to MainMenu when no LevelManager exists, replacing the open scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuickTestLevel : MonoBehaviour
{
    private void Awake()
    {
        if (LevelManager.instance == null)
        {
            SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        }
    }
}
