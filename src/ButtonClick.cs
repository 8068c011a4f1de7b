using UnityEngine;

/// <summary>
/// Holds no behaviour; Start and Update do nothing.
/// </summary>
public class ButtonClick : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
