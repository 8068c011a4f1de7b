/*
 * Base class for the game tests. Each test starts from a cleared host and registered scenes, then
 * loads scenes, runs frames with held keys, and finds components, text and active objects by
 * object name.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes from a fresh start, as a user would.
/// </summary>
public abstract class Play
{
    /// <summary>
    /// Host state is static and shared, so each test clears it and registers the scene builders
    /// again. Parallel test runs are turned off for the same reason.
    /// </summary>
    protected Play()
    {
        Host.Clear();
        Scenes.Register();
    }

    protected static void Open(string scene = "MainMenu")
    {
        SceneManager.LoadScene(scene);
        // LoadScene builds the scene only at the end of a frame, so a second frame is needed to
        // run the new scene once.
        Host.Frame();
        Host.Frame();
    }

    protected static void Level()
    {
        Open();
        Scenes.Click("Level1");
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++) Scenes.Frame(keys);
    }

    protected static T Find<T>(string name) where T : Component => Host.All<T>().First(c => c.gameObject.name == name);
    protected static string Text(string name) => Find<TMP_Text>(name).text;
    /// <summary>
    /// Any object with that name counts, and Find takes the first of several with the same name.
    /// </summary>
    protected static bool Active(string name) => Host.All<Transform>().Any(t => t.gameObject.name == name);
    protected static GameObject Player => GameObject.FindWithTag("Player");
    protected static Rigidbody Body => Player.GetComponent<Rigidbody>();

    /// <summary>Moves the player there at rest and runs two frames.</summary>
    protected static void Put(float x, float y, float z)
    {
        Player.transform.position = new Vector3(x, y, z);
        Body.linearVelocity = Vector3.zero;
        Frames(2);
    }
}
