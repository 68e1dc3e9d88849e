/*
 * Tests that boot the game in a data folder of their own, drive it through text commands (clicks,
 * waits, animation events, collisions, touches and keys), and then check the captured console
 * output, scene objects, static option flags and saved files. Boot prepares the folder and
 * platform, Play sends the commands in order, and Game does both and starts a round. Both capture
 * the console afresh, so each returned string holds only the lines printed during that call.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game through the start's scenes and commands, in a data folder of its own.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets a fresh, empty temporary
    /// folder for config.dat and data.dat.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory("goalkeeper").FullName;

    string Boot(RuntimePlatform platform = RuntimePlatform.Android)
    {
        // Both paths point at the same folder, so files are read and written there whichever
        // platform is booted.
        Application.persistentDataPath = Application.dataPath = folder;
        var output = new StringWriter();
        // A new writer replaces the previous one, so earlier output never leaks into this call's
        // result.
        Console.SetOut(output);
        Host.Boot(platform);
        return output.ToString();
    }

    string Play(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Commands run in the given order; a later command sees the state left by the earlier
        // ones, such as the clone a ShootOnce created.
        foreach (var command in commands) Host.Command(command);
        return output.ToString();
    }

    string Game(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Boot(platform);
        // The short wait lets the loaded game scene run its start-up before the test goes on.
        return Play("click StartButton", "wait 0.02");
    }

    void Write(string file, string text) => File.WriteAllText(Path.Combine(folder, file), text);
    string Read(string file) => File.ReadAllText(Path.Combine(folder, file));
    /// <summary>
    /// Fails the test with an exception when no object has that name.
    /// </summary>
    static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// Fading in is expected to end by a menu animation event, after which no object named FadeIn
    /// remains.
    /// </summary>
    [Fact]
    public void MainMenuStartsTheMusicLogsTheScreenAndDropsTheFadeIn()
    {
        var output = Boot();
        Assert.Contains("Music: sound menuMusic", output);
        Assert.Contains("analytics: screen Main Menu", output);
        Play("event Menu DestroyFadeInPlane");
        Assert.Null(GameObject.Find("FadeIn"));
    }

    [Fact]
    public void OptionsFileIsCreatedAllOnAndPushedToTheOptionsManager()
    {
        // Clearing the flags first proves that Boot itself turns them back on.
        OptionsManager.isVibration = OptionsManager.isCountdown = OptionsManager.isGloveCentered = false;
        Boot();
        Assert.Equal("1\n1\n1\n", Read("config.dat"));
        Assert.True(OptionsManager.isVibration && OptionsManager.isCountdown && OptionsManager.isGloveCentered);
        // Without deleting the file, the second boot would only read it back rather than create it
        // on an editor platform.
        File.Delete(Path.Combine(folder, "config.dat"));
        Boot(RuntimePlatform.WindowsEditor);
        Assert.Equal("1\n1\n1\n", Read("config.dat"));
    }

    /// <summary>
    /// The first line "0" turns vibration off, "yes" still counts as on, and the absent third line
    /// also leaves glove centring on.
    /// </summary>
    [Fact]
    public void OptionsWithOtherTextOrAMissingLineStayOn()
    {
        Write("config.dat", "0\nyes\n");
        Boot();
        Assert.False(OptionsManager.isVibration);
        Assert.True(OptionsManager.isCountdown);
        Assert.True(OptionsManager.isGloveCentered);
    }

    [Fact]
    public void OptionsPanelTogglesClampsTheGlovesSliderAndSaves()
    {
        Boot();
        Play("click OptionButton");
        var vibrationLabel = GameObject.Find("VibrationButton").GetComponentInChildren<UILabel>();
        Assert.Equal("ON", vibrationLabel.text);
        // Dragging by 100 from -45 would reach 55, but the slider is expected to stop at 51.
        Assert.Equal(-45, Position("GlovesSlider").y);
        // While the panel is open the start button is disabled; OK enables it again.
        Assert.False(Script<UIButton>("StartButton").isEnabled);
        Play("click VibrationButton", "click CountdownButton", "drag GlovesSlider 100");
        Assert.Equal("OFF", vibrationLabel.text);
        Assert.Equal(51, Position("GlovesSlider").y);
        Play("click OKButton");
        Assert.Null(GameObject.Find("OptionsPanel"));
        Assert.True(Script<UIButton>("StartButton").isEnabled);
        // Each of the three toggles was switched off, so the file is rewritten with three zeros.
        Assert.Equal("0\n0\n0\n", Read("config.dat"));
        Assert.False(OptionsManager.isVibration || OptionsManager.isCountdown || OptionsManager.isGloveCentered);
    }

    [Fact]
    public void MenuButtonsTakeNoTapWhileTheOptionsPanelHasThemDisabled()
    {
        Boot();
        Assert.Contains("StartButton takes no tap", Play("click OptionButton", "click StartButton", "wait 0.1"));
        // The disabled button does not load the game, so the menu scene stays loaded after the
        // wait.
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void GameCentreSignsInFirstThenShowsTheLeaderboard()
    {
        // The first press only signs in; the leaderboard shows on the second press.
        Boot();
        Assert.Contains("Play Games: signed in", Play("click GameCenterButton"));
        Assert.Contains("Play Games: leaderboard", Play("click GameCenterButton"));
    }

    [Fact]
    public void StartButtonLoadsTheGameScene()
    {
        Boot();
        Assert.Contains("level GameScene loaded", Play("click StartButton"));
        Assert.Equal("GameScene", Application.loadedLevelName);
    }

    [Fact]
    public void CountdownShowsTexturesPlaysSoundsAndThenStartsTheShooter()
    {
        // With every option on, the countdown animation plays and the shooter is not started yet.
        var output = Game();
        Assert.Contains("CountdownPlane: plays animCountdown at speed 1.50", output);
        Assert.DoesNotContain("Shooter: plays", output);
        Play("event CountdownPlane SetTextureTo 2");
        // Argument 2 is expected to show the texture named texture1.
        Assert.Equal("texture1", GameObject.Find("CountdownPlane").renderer.material.mainTexture.name);
        Assert.Contains("sound beep", Play("event CountdownPlane PlayAudio beep"));
        Assert.Contains("Shooter: plays angry", Play("event CountdownPlane SetToDone"));
    }

    [Fact]
    public void OptionsOffStartTheShooterAtOnceAndRaiseTheGloves()
    {
        // Vibration on, countdown off and glove centring off, so the shooter starts at once and
        // the glove sits at 0.6935802 rather than the centred -0.2821016.
        Write("config.dat", "1\n0\n0\n");
        var output = Game();
        Assert.Contains("Shooter: plays angry", output);
        Assert.DoesNotContain("animCountdown", output);
        Assert.Equal(0.6935802f, GameObject.Find("Glove").transform.localPosition.y);
    }

    [Fact]
    public void ShooterSpawnsABallKicksAndFadesTheFootballer()
    {
        Game();
        Play("event Shooter ShootOnce");
        var ball = GameObject.Find("Ball(Clone)");
        // Each shot has a random sideways speed within ±2.1 and an upward one between 3 and 5,
        // while its forward speed is the shooter's speed, 40 at the start, sent toward the goal.
        Assert.InRange(ball.rigidbody.velocity.x, -2.1f, 2.1f);
        Assert.InRange(ball.rigidbody.velocity.y, 3, 5);
        Assert.Equal(-40, ball.rigidbody.velocity.z);
        Play("event Shooter HideBall", "event Shooter HideShootingBall");
        Assert.False(GameObject.Find("BallPosition").renderer.enabled || ball.renderer.enabled);
        // Together, the 0.6 s wait and the events fade the footballer to zero alpha; the kick
        // plays a second later and the ball is gone after 1.5 s more.
        Play("event Shooter UpdateAnimation", "event Shooter HideCharacter", "wait 0.6");
        Assert.Equal(0, GameObject.Find("Futbolcu").renderer.material.color.a);
        Assert.Contains("Shooter: plays Kick", Play("wait 1"));
        Play("wait 1.5");
        Assert.Null(GameObject.Find("Ball(Clone)"));
    }

    [Fact]
    public void EveryFifthSaveRaisesTheMultiplierSpeedsAndReboundUntilAGoal()
    {
        Game();
        // Each shot followed by a 3 s wait counts as a save, so five rounds give a score of 5.
        for (int i = 0; i < 5; i++) Play("event Shooter ShootOnce", "wait 3");
        var score = Script<ScoreController>("Score");
        var shot = Script<Shot>("Shooter");
        // At the fifth save the multiplier goes from 1 to 2, shot speed from 40 to 50 and player
        // speed from 1 to 1.5.
        Assert.Equal((5, 5, 2, 50f, 1.5f), (score.GetScore(), score.goals, score.scoreMultiplier, shot.speed, shot.playerSpeed));
        Assert.Equal(1.6f, GameObject.Find("SavedPlane").animation["animUIDynamicScaleShort"].speed, 3);
        Play("event Shooter ShootOnce", "hit Ball(Clone) Glove");
        // The glove's push per physics step also grows, from 500 to 600, so a 50 speed shot
        // rebounds to -50 + 600 × fixedDeltaTime.
        Assert.Equal(-50 + 600 * Time.fixedDeltaTime, GameObject.Find("Ball(Clone)").rigidbody.velocity.z, 3);
        Play("hit Ball(Clone) Goal");
        // A goal resets all three to their starting values.
        Assert.Equal((1, 40f, 1f), (score.scoreMultiplier, shot.speed, shot.playerSpeed));
    }

    [Fact]
    public void GloveWobblesAndPushesTheBallBackAndGroundPlaysAtARandomPitch()
    {
        Game();
        var output = Play("event Shooter ShootOnce", "hit Ball(Clone) Glove");
        Assert.Contains("Glove: plays animGloveWobble", output);
        Assert.Contains("sound gloveSound", output);
        Assert.Equal(-40 + 500 * Time.fixedDeltaTime, GameObject.Find("Ball(Clone)").rigidbody.velocity.z, 3);
        output = Play("hit Ball(Clone) Ground");
        // The pitch is read from the text after the sound prefix up to the end of that line.
        Assert.InRange(float.Parse(output.Split("sound ballSound at pitch ")[1].Split('\n')[0]), 0.8f, 1.2f);
    }

    [Fact]
    public void GoalCracksTheGlassRecordsTheBestAndEndsTheGame()
    {
        Game();
        // One save before the goal leaves a score of 1, which is written to data.dat as the new
        // best.
        var output = Play("event Shooter ShootOnce", "wait 3", "event Shooter ShootOnce", "hit Ball(Clone) Goal");
        foreach (var line in new[] { "sound glassSound", "GoalPlane: plays animUIDynamicScale", "vibrate", "ad: show" }) Assert.Contains(line, output);
        Assert.Equal("1", Read("data.dat").Trim());
        Assert.Null(GameObject.Find("Ball(Clone)"));
        // The crack is placed turned to 270 degrees about x, within one degree.
        Assert.Equal(270, GameObject.Find("GlassCrack(Clone)").transform.rotation.eulerAngles.x, 1);
        Play("event GlassCrack(Clone) Destroy");
        Assert.Null(GameObject.Find("GlassCrack(Clone)"));
        // Two seconds after the goal the game-over menu appears and time stops; the menu button
        // restores the time scale when going back.
        Play("wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("GameOverMenu"));
        // The ?? chain passes only if both the pause button and the gloves are gone.
        Assert.Null(GameObject.Find("PauseButton") ?? GameObject.Find("Gloves"));
        Assert.Contains("level MenuScene loaded", Play("click GameOverMenuButton"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ASavedBallReachingTheGoalIsNoGoal()
    {
        Game();
        // After 2.1 s the shot already counts as saved, so a later goal hit reports no collision
        // and ends nothing.
        var output = Play("event Shooter ShootOnce", "wait 2.1", "hit Ball(Clone) Goal", "wait 2");
        Assert.Contains("no collision", output);
        Assert.DoesNotContain("GoalPlane", output);
        Assert.Null(GameObject.Find("GameOverMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ScoreAndBestShowOnTheirLabels()
    {
        Write("data.dat", "7\n");
        Game();
        Assert.Equal("Best:7", Script<TextMesh>("BestScore").text);
        Play("event Shooter ShootOnce", "wait 2.1");
        Assert.Equal("1", Script<TextMesh>("Score").text);
        Assert.Equal("+1", Script<TextMesh>("GainedScore").text);
        // A boot on the editor platform reads the same best file, so the label still shows 7.
        Game(RuntimePlatform.WindowsEditor);
        Assert.Equal("Best:7", Script<TextMesh>("BestScore").text);
    }

    [Fact]
    public void BestIsZeroWhenItsFileIsAbsentOrNotANumber()
    {
        Game();
        // With no best file, one is written holding 0; text that is not a number also gives 0.
        Assert.Equal("0", Read("data.dat").Trim());
        Write("data.dat", "lots\n");
        Game();
        Assert.Equal("Best:0", Script<TextMesh>("BestScore").text);
    }

    [Fact]
    public void GlovesFollowAMovingTouchAboveTheirLimitUnlessFrozen()
    {
        Game();
        Assert.Equal(-0.2821016f, GameObject.Find("Glove").transform.localPosition.y);
        // A moving touch of (100, -100) puts the gloves at (1, -1, 5), so 100 touch units make one
        // world unit and depth stays at 5.
        Play("touch Moved 100 -100");
        Assert.Equal(new Vector3(1, -1, 5), Position("Gloves"));
        // Moving to -500 would put the gloves at -5; they stop at -2.
        Play("touch Moved 0 -500");
        Assert.Equal(-2, Position("Gloves").y);
        var angles = GameObject.Find("Glove").transform.rotation.eulerAngles;
        // Euler angles wrap into [0, 360), so a zero angle may read just below 360.
        Assert.All(new[] { angles.x, angles.y }, a => Assert.True(a < 0.01f || a > 359.99f));
        Assert.InRange(angles.z, 1, 359);
        // Once frozen, a touch that would lift the gloves leaves them at -2.
        Play("event Gloves FreezeGloves true", "touch Moved 300 300");
        Assert.Equal(-2, Position("Gloves").y);
    }

    [Fact]
    public void PauseMenuHidesThePlayAndResumeAndRestartUndoIt()
    {
        Game();
        var output = Play("event Shooter ShootOnce", "click PauseButton");
        Assert.Contains("ad: show", output);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Assert.Null(GameObject.Find("Gloves"));
        // Pausing moves the shooter and both planes to z -1000, and resuming puts them back at 30,
        // -2 and -2.
        Assert.Equal(new[] { -1000f, -1000f, -1000f }, new[] { "Shooter", "GoalPlane", "SavedPlane" }.Select(n => Position(n).z));
        Assert.False(GameObject.Find("CountdownPlane").renderer.enabled || GameObject.Find("Ball(Clone)").renderer.enabled);
        Play("click ResumeButton", "touch Moved 100 0");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(1, Position("Gloves").x);
        Assert.Equal(new[] { 30f, -2f, -2f }, new[] { "Shooter", "GoalPlane", "SavedPlane" }.Select(n => Position(n).z));
        Assert.True(GameObject.Find("CountdownPlane").renderer.enabled && GameObject.Find("Ball(Clone)").renderer.enabled);
        Assert.Contains("level GameScene loaded", Play("click PauseButton", "click RestartButton"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TouchesPauseResumeRestartAndGoHome()
    {
        Game();
        // A touch at (300, 400) is expected to press the pause button; (0, 100) resumes, (0, 0)
        // restarts and (0, -100) goes to the menu.
        Play("touch Began 300 400");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Play("touch Began 0 100");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Contains("level GameScene loaded", Play("touch Began 300 400", "touch Began 0 0"));
        // The wait lets the reloaded game scene start before it is paused again.
        Assert.Contains("level MenuScene loaded", Play("wait 0.02", "touch Began 300 400", "touch Began 0 -100"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GoalShakesTheCameraAroundItsRestUntilTheShakeRunsOut()
    {
        Game();
        var rest = Position("MainCamera");
        Play("event Shooter ShootOnce", "hit Ball(Clone) Goal");
        Assert.NotEqual(rest, Position("MainCamera"));
        // The camera is expected to move from its rest by less than 0.01 right after the goal.
        Assert.InRange((Position("MainCamera") - rest).magnitude, 0, 0.01f);
        // After 1.2 s the shake has run out, so a further 0.1 s leaves the camera where it is.
        Play("wait 1.2");
        var settled = Position("MainCamera");
        Play("wait 0.1");
        Assert.Equal(settled, Position("MainCamera"));
    }

    [Fact]
    public void EachTorchMarkerGetsATorchNearAMarker()
    {
        Game();
        var markers = GameObject.FindGameObjectsWithTag("TorchPosition");
        // Torches of any kind are matched by the name ending; each must lie within 10 units of
        // some marker.
        var torches = Engine.objects.Where(o => o.name.EndsWith("Torch(Clone)")).ToList();
        Assert.Equal(markers.Length, torches.Count);
        Assert.All(torches, t => Assert.Contains(markers, m => (m.transform.position - t.transform.position).magnitude <= 10));
    }

    [Fact]
    public void ShadowFollowsTheBallAndDropsOutOfViewWithoutOne()
    {
        Game();
        Play("event Shooter ShootOnce");
        // The shadow sits 0.5 below the ball; after 3.1 s the ball is gone and the shadow is
        // parked at (0, -10, 0).
        Assert.Equal(Position("Ball(Clone)") + new Vector3(0, -0.5f, 0), Position("BallShadow"));
        Play("wait 3.1");
        Assert.Equal(new Vector3(0, -10, 0), Position("BallShadow"));
    }

    [Fact]
    public void EditorKeysRaiseLowerAndResetTheTimeScale()
    {
        Game(RuntimePlatform.OSXEditor);
        // Plus raises the scale from 1 to 2, plus then minus returns it to 2, and multiply resets
        // it to 1.
        Assert.Contains("Current Timescale: 2", Play("key KeypadPlus"));
        Play("key KeypadPlus", "key KeypadMinus");
        Assert.Equal(2, Time.timeScale);
        Play("key KeypadMultiply");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EditorKeysDoNothingOnADevice()
    {
        // On Android the same key leaves the time scale at 1.
        Game();
        Play("key KeypadPlus");
        Assert.Equal(1, Time.timeScale);
    }
}
