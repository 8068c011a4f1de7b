/*
 * Holds one level's data: name, image, countdown seconds (60 unless set) and scene to load;
 * getters expose them read-only, so only serialization or reflection sets them.
 */
using UnityEngine;

[System.Serializable]
public class LevelSettings
{
    [SerializeField] private string levelName;
    [SerializeField] private Sprite levelImage;
    [Tooltip("Seconds the timer counts down from.")]
    [SerializeField] private float levelTime = 60f;
    [Tooltip("The scene that PlayLevel loads.")]
    [SerializeField] private string sceneName;

    public string LevelName { get => levelName; }
    public Sprite LevelImage { get => levelImage; }
    public float LevelTime { get => levelTime; }
    public string SceneName { get => sceneName; }
}
