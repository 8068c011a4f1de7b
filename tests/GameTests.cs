/*
 * Plays the example game from start to finish through the Play helpers: the menu and loading
 * levels, rolling and jumping, the camera rig, switching elements, collecting, the timer, safe
 * spots and teleporters, sounds, and a few data and library classes. Each test begins with a
 * cleared host. Most tests open Level1 from the main menu, then move the player with Put or hold
 * keys for a number of frames. They then check text, active objects and the body's velocity. The z
 * values given to Put are fixed spots in Level1, such as 3 for the coin, 6 for the key and 8 for
 * the door.
 */
using System;
using System.Linq;
using ElbeRix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Host.Set writes the button's level time through reflection before the click, so the level
    /// starts with 30 seconds. Fifty frames later the clock shows 00:28, the same drop that brings
    /// the replay test's default clock to 00:58.
    /// </summary>
    [Fact]
    public void LevelButtonShowsAndPlaysItsLevel()
    {
        Open();
        Assert.Equal("Level 1", Text("Level1Label"));
        Assert.Equal("Level1Image", Find<Image>("LevelImage").sprite.name);
        Host.Set(Host.Get<LevelSettings>(Find<LevelButton>("Level1"), "levelSettings"), "levelTime", 30f);
        Scenes.Click("Level1");
        Assert.Equal("Level1", Host.scene);
        Assert.False(Active("MainPanel"));
        Frames(50);
        Assert.Equal("00:28", Text("TimeLeft"));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Escape ends the run at once with the lose panel and a zero score. Replay must hide the panel
    /// and start the clock again, so fifty frames later it reads 00:58.
    /// </summary>
    [Fact]
    public void ReplayAfterGameOverRunsTheTimeAgain()
    {
        Level();
        Frames(1, KeyCode.Escape);
        Assert.True(Active("LosePanel"));
        Assert.Equal("Score: 0", Text("LoseScore"));
        Scenes.Click("Replay");
        Assert.False(Active("LosePanel"));
        Frames(50);
        Assert.Equal("00:58", Text("TimeLeft"));
    }

    /// <summary>
    /// Loading Level1 without the menu lands back in MainMenu, whose Quit button sets the hasQuit
    /// flag.
    /// </summary>
    [Fact]
    public void LevelWithoutTheMenuFallsBackAndQuitEnds()
    {
        Open("Level1");
        Assert.Equal("MainMenu", Host.scene);
        Scenes.Click("Quit");
        Assert.True(Application.hasQuit);
    }
}

public class MovingTests : Play
{
    /// <summary>
    /// With the rig turned 90 degrees about y, holding W must push the ball along +x and leave the
    /// z velocity at zero, so forward input follows the camera's yaw and not the world axes.
    /// </summary>
    [Fact]
    public void InputIsTurnedByTheCameraYaw()
    {
        Level();
        Find<Transform>("CameraRig").localEulerAngles = new Vector3(0, 90, 0);
        Frames(10, KeyCode.W);
        Assert.True(Body.linearVelocity.x > 0.5f);
        Assert.Equal(0, Body.linearVelocity.z, 3);
    }

    /// <summary>
    /// Two frames of Space give an upward speed above 4. A second press ten frames later must not
    /// lift it back over 3, so the jump fires only from the ground.
    /// </summary>
    [Fact]
    public void JumpsOnlyWhenGrounded()
    {
        Level();
        Frames(2, KeyCode.Space);
        Assert.True(Body.linearVelocity.y > 4);
        Frames(10);
        Frames(2, KeyCode.Space);
        Assert.True(Body.linearVelocity.y < 3);
    }

    /// <summary>
    /// Enters the level through PlayLevel instead of a click and sets moveSpeed to 7.5 by
    /// reflection. Two frames of W give 0.15 on z. After the boost at z 12, the same input gives
    /// 0.25, two thirds more. After 150 frames the icon is gone and the speed is back to 0.15.
    /// Velocity is zeroed before each push so each measure starts from rest.
    /// </summary>
    [Fact]
    public void SpeedBoostRaisesTheSpeedForItsTime()
    {
        Open();
        Find<LevelButton>("Level1").PlayLevel();
        Host.Frame();
        Host.Set(Player.GetComponent<PlayerMovement>(), "moveSpeed", 7.5f);
        Frames(2, KeyCode.W);
        Assert.Equal(0.15, Body.linearVelocity.z, 2);
        Put(0, 0.5f, 12);
        Assert.True(Active("BoostIcon"));
        Body.linearVelocity = Vector3.zero;
        Frames(2, KeyCode.W);
        Assert.Equal(0.25, Body.linearVelocity.z, 2);
        Frames(150);
        Assert.False(Active("BoostIcon"));
        Body.linearVelocity = Vector3.zero;
        Frames(2, KeyCode.W);
        Assert.Equal(0.15, Body.linearVelocity.z, 2);
    }

    /// <summary>
    /// Builds the ball by hand with no scene. An OnMove message carrying (1, -1) must give a
    /// positive x and a negative z velocity, so the input's y maps to world z.
    /// </summary>
    [Fact]
    public void PlayerControllerRollsFromMoveMessages()
    {
        var ball = new GameObject("Ball");
        var body = ball.AddComponent<Rigidbody>();
        ball.AddComponent<PlayerController>();
        Host.Frame();
        ball.SendMessage("OnMove", new InputValue(new Vector2(1, -1)));
        Host.Frame();
        Assert.True(body.linearVelocity.x > 0);
        Assert.True(body.linearVelocity.z < 0);
    }
}

public class CameraTests : Play
{
    /// <summary>
    /// Each frame an arrow key is held turns the rig 0.9 degrees: ten frames right give 9, and five
    /// frames left take 4.5 back. After the player is put at z 4, the rig's z must match the
    /// player's.
    /// </summary>
    [Fact]
    public void ArrowsTurnTheRigThatFollowsThePlayer()
    {
        Level();
        Transform rig = Find<Transform>("CameraRig");
        Frames(10, KeyCode.RightArrow);
        Assert.Equal(9, rig.eulerAngles.y, 2);
        Frames(5, KeyCode.LeftArrow);
        Assert.Equal(4.5, rig.eulerAngles.y, 2);
        Put(1, 0.5f, 4);
        Assert.Equal(Player.transform.position.z, rig.position.z, 3);
    }

    /// <summary>
    /// A quaternion whose w has magnitude 1 is the identity. The Halo child must therefore keep no
    /// rotation while its parent lies rolled 90 degrees about z.
    /// </summary>
    [Fact]
    public void ChildStaysUpright()
    {
        Level();
        Player.transform.rotation = Quaternion.Euler(0, 0, 90);
        Frames(1);
        Assert.Equal(1, Math.Abs(Find<Transform>("Halo").rotation.w), 3);
    }
}

public class ElementTests : Play
{
    /// <summary>
    /// For each key, the element, the player's layer and the single active icon must change
    /// together. Only one BaseElement may exist afterwards, so the old element is removed. The
    /// switch must also play the transform clip.
    /// </summary>
    [Fact]
    public void KeysSwitchTheElementItsLayerIconAndSound()
    {
        Level();
        var bubble = Player.GetComponent<PlayerBubble>();
        foreach (var (key, type, icon, layer) in new[] { (KeyCode.Alpha1, ElementType.fireElement, "FireIcon", 11), (KeyCode.Alpha2, ElementType.waterElement, "WaterIcon", 10), (KeyCode.Alpha3, ElementType.airElement, "AirIcon", 12), (KeyCode.Alpha4, ElementType.iceElement, "IceIcon", 13) })
        {
            Frames(1, key);
            Assert.Equal(type, bubble.CurrentElement.ElementType);
            Assert.Single(Host.All<BaseElement>());
            Assert.Equal(layer, Player.layer);
            Assert.Single(new[] { "WaterIcon", "FireIcon", "AirIcon", "IceIcon" }.Where(Active), icon);
            Assert.Contains(Host.All<AudioSource>(), a => a.isPlaying && a.clip.name == "transform");
        }
    }

    /// <summary>
    /// The fall speed ten frames after a drop from height 5 is measured first with the starting
    /// element, then with air, which must fall at least 0.3 slower. At z 19.5, the water spot the
    /// fire test also uses, air must rise.
    /// </summary>
    [Fact]
    public void AirLiftsWhileAirborneAndHarderInWater()
    {
        Level();
        Put(0, 5, 2);
        Frames(10);
        float waterFall = Body.linearVelocity.y;
        Frames(1, KeyCode.Alpha3);
        Put(0, 5, 2);
        Frames(10);
        Assert.True(Body.linearVelocity.y > waterFall + 0.3f);
        Put(0, 0.5f, 19.5f);
        Frames(5);
        Assert.True(Body.linearVelocity.y > 0);
    }

    /// <summary>
    /// Visiting z 15 with the starting element burns nothing. After the switch to fire, two passes
    /// between z 13 and 15 must raise OnBurn exactly once and show the flames. Water at z 19.5 then
    /// turns fire into air.
    /// </summary>
    [Fact]
    public void FireBurnsOnceAndTurnsToAirInWater()
    {
        Level();
        int burns = 0;
        Host.Get<UnityEvent>(Find<Burnable>("Burnable"), "OnBurn").AddListener(() => burns++);
        Put(0, 0.5f, 15);
        Assert.Equal(0, burns);
        Frames(1, KeyCode.Alpha1);
        Put(0, 0.5f, 13);
        Put(0, 0.5f, 15);
        Put(0, 0.5f, 13);
        Put(0, 0.5f, 15);
        Assert.Equal(1, burns);
        Assert.True(Active("Flames"));
        Put(0, 0.5f, 19.5f);
        Assert.Equal(ElementType.airElement, Player.GetComponent<PlayerBubble>().CurrentElement.ElementType);
    }
}

public class CollectingTests : Play
{
    /// <summary>
    /// Walks the pickups in order: the coin at z 3 for 10 points, the key at 6, the door at 8 and
    /// the boost at 12. After 100 frames the player reaches the goal at 34, which must show the win
    /// panel with the score and the time 00:02 and hide the HUD.
    /// </summary>
    [Fact]
    public void CollectsScoreKeyDoorBoostAndWin()
    {
        Level();
        Put(0, 0.5f, 3);
        Assert.Equal("Score: 10", Text("Score"));
        Assert.Equal("Collected: 10", Text("Collected"));
        Put(0, 0.5f, 6);
        Assert.True(Active("KeyIcon"));
        Put(0, 0.5f, 8);
        Assert.False(Active("DoorWall"));
        Put(0, 0.5f, 12);
        Assert.True(Active("BoostIcon"));
        Frames(100);
        Put(0, 0.5f, 34);
        Assert.True(Active("WinPanel"));
        Assert.False(Active("HUD"));
        Assert.Equal("Score: 10", Text("WinScore"));
        Assert.Equal("Time: 00:02", Text("WinTime"));
        Assert.Empty(Host.errors);
    }

    /// <summary>
    /// Without the key, the door at z 8 stays shut. Collecting the coin a second time by hand must
    /// fail with no event and leave the score at 10. After the key at 6 and a step back to 5, the
    /// door opens. ResetCollection clears both the score and the keys.
    /// </summary>
    [Fact]
    public void DoorNeedsItsKeyAndSpentCollectablesGiveNothing()
    {
        Level();
        var collector = Player.GetComponent<Collector>();
        Put(0, 0.5f, 8);
        Assert.True(Active("DoorWall"));
        Collectable coin = Find<Collectable>("Coin");
        Put(0, 0.5f, 3);
        CollectEvent spent = coin.Collect(collector);
        Assert.False(spent.Success);
        Assert.Equal(CollectEventType.none, spent.EventType);
        Assert.Equal(10, collector.TotalScore);
        Put(0, 0.5f, 6);
        Put(0, 0.5f, 5);
        Put(0, 0.5f, 8);
        Assert.False(Active("DoorWall"));
        collector.ResetCollection();
        Assert.Equal(0, collector.TotalScore);
        Assert.Empty(collector.Keys);
    }
}

public class TimerTests : Play
{
    /// <summary>
    /// Three thousand frames run the default level clock down to zero. The lose panel must appear,
    /// the time scale must drop to 0 and the game-over line must be logged.
    /// </summary>
    [Fact]
    public void GameOverAtZero()
    {
        Level();
        Frames(3000);
        Assert.True(Active("LosePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Time's up! Game Over!", Debug.logged);
    }

    /// <summary>
    /// The stored high score is set to 0 first, so no earlier value can exceed 30. Adding 30 must
    /// update both texts and the stored value. Restart zeroes the score but keeps the high score.
    /// </summary>
    [Fact]
    public void ShowsAndKeepsTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Level();
        Find<Timer>("Timer").AddScore(30);
        Assert.Equal("Score: 30", Text("TimerScore"));
        Assert.Equal("High Score: 30", Text("HighScore"));
        Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
        Scenes.Click("Restart");
        Assert.Equal("Score: 0", Text("TimerScore"));
        Assert.Equal("High Score: 30", Text("HighScore"));
    }
}

public class SafetyTests : Play
{
    /// <summary>
    /// Standing at z 5 marks that spot as safe. Touching the death ground at x 3.5 and being placed
    /// at depth -250 must each return the player to x 0, z 5.
    /// </summary>
    [Fact]
    public void DeathGroundAndDepthReturnToTheLastSafeSpot()
    {
        Level();
        Put(0, 0.5f, 5);
        Put(3.5f, 0.5f, 5);
        Assert.Equal(0, Player.transform.position.x, 2);
        Assert.Equal(5, Player.transform.position.z, 2);
        Put(0, -250, 9);
        Assert.Equal(5, Player.transform.position.z, 2);
    }

    /// <summary>
    /// Moving along z at 3 from z 24, the player must end at z 30 with its z velocity cleared. The
    /// gate's collider turns off at the teleport and is back within three frames once the player
    /// has left it.
    /// </summary>
    [Fact]
    public void TeleportsToItsTargetAtRestAndReArmsOnceLeft()
    {
        Level();
        Body.linearVelocity = new Vector3(0, 0, 3);
        Player.transform.position = new Vector3(0, 0.5f, 24);
        Frames(2);
        Assert.Equal(30, Player.transform.position.z, 1);
        Assert.Equal(0, Body.linearVelocity.z, 1);
        Collider gate = Find<Collider>("Teleporter");
        Assert.False(gate.enabled);
        Frames(3);
        Assert.True(gate.enabled);
    }

    /// <summary>
    /// With a target location of z 28 set, the teleport lands there. The reactivator keeps the
    /// collider off while an object stands on the gate and turns it back on within five frames
    /// after that object is destroyed.
    /// </summary>
    [Fact]
    public void TeleporterFallsBackToItsLocationAndReactivatorWaitsForTheObject()
    {
        Level();
        var teleporter = Find<Teleporter>("Teleporter");
        teleporter.SetTargetLocation(new Vector3(0, 0.5f, 28));
        Put(0, 0.5f, 24);
        Assert.Equal(28, Player.transform.position.z, 1);
        var reactivator = Find<TeleportReactivator>("Teleporter");
        var near = new GameObject("Near");
        near.transform.position = teleporter.transform.position;
        reactivator.OnTeleport(near.transform);
        Frames(5);
        Assert.False(Find<Collider>("Teleporter").enabled);
        UnityEngine.Object.Destroy(near);
        Frames(5);
        Assert.True(Find<Collider>("Teleporter").enabled);
    }
}

public class SoundTests : Play
{
    /// <summary>
    /// The click plays on exactly one source. After 25 frames no source is playing, so each
    /// temporary source stops by then. A null clip plays nothing.
    /// </summary>
    [Fact]
    public void OneTemporarySourceASound()
    {
        Open();
        Scenes.Click("Quit");
        Assert.Single(Host.All<AudioSource>(), a => a.isPlaying && a.clip.name == "click");
        Frames(25);
        Assert.DoesNotContain(Host.All<AudioSource>(), a => a.isPlaying);
        AudioManager.Instance.PlaySound(Vector3.zero, null);
        Assert.DoesNotContain(Host.All<AudioSource>(), a => a.isPlaying);
    }
}

public class LibraryTests : Play
{
    /// <summary>
    /// A base of (2, 3, 4) with a multiplier of (1, 1, 1), varied at 0.5, must send (2, 2.5, 3)
    /// through OnUpdate. By the test's name, that puts the evaluated term at (0, -0.5, -1).
    /// </summary>
    [Fact]
    public void VariablePassesBasePlusEvaluatedTimesMultiplier()
    {
        var variable = new M0_Var_Vector3(new Vector3(2, 3, 4), new Vector3(1, 1, 1), new M0_Eva_Vector3());
        Vector3 value = default;
        variable.OnUpdate.AddListener(v => value = v);
        variable.Vary(0.5f);
        Assert.Equal((2f, 2.5f, 3f), (value.x, value.y, value.z));
    }

    /// <summary>
    /// Readme only stores what it is given. A ButtonClick on a bare object must run two frames
    /// without logging errors.
    /// </summary>
    [Fact]
    public void DataOnlyClassesHoldTheirDataAndNoBehaviour()
    {
        var readme = new Readme { title = "Bubble", sections = new[] { new Readme.Section { heading = "Play" } } };
        Assert.Equal("Play", readme.sections[0].heading);
        new GameObject("Button").AddComponent<ButtonClick>();
        Frames(2);
        Assert.Empty(Host.errors);
    }
}
