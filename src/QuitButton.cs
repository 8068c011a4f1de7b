/*
 * Quits the player build; Application.Quit is ignored in the editor.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
