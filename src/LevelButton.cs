/*
 * Level select button. In the editor it finds its image and label and shows the level's picture
 * and name. When clicked, it asks the level manager to start that level or replay the current one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{

    [SerializeField] private LevelSettings levelSettings = new LevelSettings();
    [SerializeField] private Image uiImg;
    [SerializeField] private TMP_Text uiTxt;


    private void OnValidate()
    {
        if (uiImg == null)
        {
            // Takes the second Image under the second Image among the children. One validation
            // pass only finds the references; a later pass fills them.
            uiImg = GetComponentsInChildren<Image>()[1].GetComponentsInChildren<Image>()[1];
        }
        else
        {
            uiImg.sprite = levelSettings.LevelImage;
        }


        if (uiTxt == null)
        {
            uiTxt = GetComponentInChildren<TMP_Text>();
        }
        else
        {
            uiTxt.text = levelSettings.LevelName;
        }
    }


    public void PlayLevel()
    {
        LevelManager.instance?.PlayLevel(levelSettings);

    }

    public void ReplayLevel()
    {
        LevelManager.instance?.ReplayLevel();
    }
}
