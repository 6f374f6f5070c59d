/*
 * Each test opens a scene, types commands through Play and checks what the game printed, where the
 * show command lists panels, buttons, texts and scene details. It also checks objects found by
 * name and the state the game keeps between scenes: PlayerPrefs, Time.timeScale, Engine.quit and
 * the AdManager counters. Play with a null scene goes on in the scene left by the last call, so
 * the steps of a test build on each other. Every test starts from the prefs and counters that the
 * Playing constructor resets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, played through the start as a user plays it.
public class JobTests : Playing
{
    [Fact]
    public void MenuOpensItsPanelsLevelSelectAndCollection()
    {
        // After the tap, the Tap button reads as locked and its image is off, and Info opens as a
        // second panel over the main menu.
        string shown = Play("main2", "click Tap", "click Info", "show");
        Assert.Contains("Panels: Main menu, Info\n", shown);
        Assert.Contains("Buttons: Tap (locked)", shown);
        Assert.False(Find("Tap").GetComponent<Image>().enabled);
        Assert.Contains("Panels: Main menu\n", Play(null, "click Close", "show"));
        // Set to 4 so that the click can be seen to reset the attempt counter to 1 on the way to
        // level select.
        AdManager.attemptCount = 4;
        Play(null, "click Play");
        Assert.Equal("Level Select1", Scene);
        Assert.Equal(1, AdManager.attemptCount);
        Play("main2", "click Tap", "click Skins");
        Assert.Equal("Collection", Scene);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        // The store link is reached two ways: holding Rate after a wait, or the Rate button after
        // a tap.
        Assert.Contains("Open URL: market://details?id=", Play("main2", "wait 1", "hold Rate 1"));
        Assert.Contains("Open URL: market://details?id=", Play(null, "click Tap", "click Rate"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Assert.Contains("Quit", Play("main2", "click Tap", "click Quit"));
        // Once the game has quit, waiting no longer advances Time.time.
        float time = Time.time;
        Play(null, "wait 5");
        Assert.Equal(time, Time.time);
        // Quitting from the pause menu leaves time running at scale 1 and the game unpaused.
        Assert.Contains("Quit", Play("Level 1", "click Pause", "click Quit"));
        Assert.True(Engine.quit);
        Assert.Equal(1, Time.timeScale);
        Assert.False(PauseMenu.GameIsPaused);
    }

    [Fact]
    public void LevelSelectOpensOnlyReachedLevels()
    {
        // With levelReached 3, levels 1 to 3 open and 4 is refused; entering level 3 resets
        // attempts from 4 to 1.
        PlayerPrefs.SetInt("levelReached", 3);
        string shown = Play("Level Select1", "show", "click Level 4");
        Assert.Contains("Level 3, Level 4 (locked)", shown);
        Assert.Contains("Can't click 'Level 4': locked", shown);
        AdManager.attemptCount = 4;
        Assert.Contains("'Attempts: 1'", Play(null, "click Level 3", "show"));
        Assert.Equal("Level 3", Scene);
    }

    [Fact]
    public void CubeDrivesSteersAndRestartsWhenItFallsOff()
    {
        Play("Level 1", "hold d 10");
        Rigidbody cube = Cube;
        // Holding d for 10 brings x velocity to 10 while the cube still moves forward.
        Assert.Equal(10, cube.velocity.x, 3);
        Assert.True(cube.velocity.z > 0);
        // A touch at x 100, left of the middle of the 1080-wide screen, takes x velocity from 10
        // down to 6 over 4. A touch at 1000 brings it up by 2 to 8: one unit per count either way.
        Play(null, "touch 100 4");
        Assert.Equal(6, cube.velocity.x, 3);
        Play(null, "touch 1000 2");
        Assert.Equal(8, cube.velocity.x, 3);
        Assert.Equal(1, cube.position.y);
        // The two rotations differ only in z. A dot product of 1 means the cube has been turned
        // back to the upright one: x 10 and y 30 are kept, and the z tilt of 20 is dropped.
        Quaternion tilted = Quaternion.identity, upright = Quaternion.identity;
        tilted.eulerAngles = new Vector3(10, 30, 20);
        upright.eulerAngles = new Vector3(10, 30, 0);
        cube.rotation = tilted;
        Play(null, "wait 1");
        Quaternion held = cube.rotation;
        Assert.Equal(1, upright.x * held.x + upright.y * held.y + upright.z * held.z + upright.w * held.w, 4);
        // The camera follows 2 up and 6 behind the cube.
        Assert.Equal(cube.position + new Vector3(0, 2, -6), Find("Main Camera").transform.position);
        Assert.True(Find("Cylinder").transform.position.z < 120);
        // With x velocity still 8, the cube drifts off the track within the 80 wait, and the level
        // reloads, counting attempt 2.
        string shown = Play(null, "wait 80", "show");
        Assert.Contains("Scene Level 1\n", shown);
        Assert.Contains("'Attempts: 2'", shown);
    }

    [Fact]
    public void CrashBreaksTheCubeAndRestartReloads()
    {
        // Driving straight down the middle for 70 hits the obstacle at z 30. Time slows to 0.6,
        // the cube is hidden, 125 pieces appear and the restart menu shows.
        string shown = Play("Level 1", "wait 70", "show");
        Assert.Contains("time scale 0.6", shown);
        Assert.Contains("Cube hidden", shown);
        Assert.Contains("Pieces: 125", shown);
        Assert.Contains("Obstacle (0.0, 1.0, 30.0) Crashed", shown);
        Assert.Contains("Panels: Restart menu", shown);
        // The end of game runs once although frames go on after the crash, steering is switched
        // off, and the first object named Cube is moving upward.
        Assert.Single(Regex.Matches(shown, "end of game"));
        Assert.False(Find("Player").GetComponent<PlayerMovement>().enabled);
        Assert.True(Find("Cube").GetComponent<Rigidbody>().velocity.y > 0);
        // Time then slows to a stop, and Restart reloads the level and sets time back to 1.
        Play(null, "wait 200");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Scene Level 1", Play(null, "click Restart"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FinishingALevelUnlocksTheNextAndOffersRedoAndNext()
    {
        // EdgeLane keeps clear of the obstacles, so a wait of 100 after it reaches the finish.
        string[] finish = Then(EdgeLane, "wait 100");
        string shown = Play("Level 1", Then(finish, "show"));
        Assert.Contains("Panels: Level complete\n", shown);
        Assert.Contains("time scale 0.35", shown);
        // Finishing level 1 raises levelReached to 2. Time slows to 0.35 and then stops, and Redo
        // and Next each set it back to 1.
        Assert.Equal(2, PlayerPrefs.GetInt("levelReached"));
        Play(null, "wait 250");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Scene Level 1", Play(null, "click Redo"));
        Assert.Equal(1, Time.timeScale);
        shown = Play(null, Then(finish, "wait 250", "click Next", "show"));
        Assert.Equal("Level 2", Scene);
        Assert.Equal(1, Time.timeScale);
        // Next opens level 2 with the attempt count back at 1.
        Assert.Contains("'Attempts: 1'", shown);
    }

    [Fact]
    public void PauseMenuStopsTimeAndLeadsEverywhere()
    {
        // Pausing sets time scale 0, and the ResumeButton and PauseButton keys toggle the menu as
        // the buttons do.
        Assert.Contains("Panels: Pause menu", Play("Level 1", "click Pause", "show"));
        Assert.Equal(0, Time.timeScale);
        Play(null, "hold ResumeButton 1");
        Assert.False(Find("Pause menu").active);
        Assert.Equal(1, Time.timeScale);
        Play(null, "hold PauseButton 1");
        Assert.True(Find("Pause menu").active);
        Play(null, "click Resume");
        Assert.Equal(1, Time.timeScale);
        // Each menu button leaves the paused level for its scene and restores time scale 1, so no
        // scene starts frozen.
        foreach (var (button, scene) in new[] { ("Main menu", "main2"), ("Level select", "Level Select1"), ("Endless", "Endless"), ("Collection", "Collection") })
        {
            Play("Level 1", "click Pause", "click " + button);
            Assert.Equal(scene, Scene);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void AttemptsAreCountedAndAnAdPausesAfterThirteenLoads()
    {
        // The 1760 wait on the menu and the 13 restarts meet the ad's conditions only at the last
        // reload. The ad shows once, after the final Level 1 load, and leaves the game paused.
        // Attempts reach 14: 1 to start plus one per restart.
        Play("main2", "wait 1760", "click Tap", "click Play", "click Level 1");
        string shown = Play(null, Then(Repeat(13, "wait 70", "click Restart"), "show"));
        Assert.Single(Regex.Matches(shown, "Ad shown"));
        Assert.True(shown.IndexOf("Ad shown") > shown.LastIndexOf("Scene Level 1\n"));
        Assert.Contains("Attempts 'Attempts: 14', Attempts taken 'ATTEMPTS TAKEN: 14'", shown);
        Assert.Contains("Panels: Pause menu", shown);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndlessLaysTilesScoresSpeedsUpAndKeepsTheHighscore()
    {
        // After 1300 in the safe lane, five tiles are alive, each ahead of a point 100 behind the
        // cube, the forward force has risen to 2275, and the speed-up text shows.
        Play("Endless", Then(EdgeLane, "wait 1300"));
        Assert.Equal(5, Engine.Live().Count(o => o.name.StartsWith("Tile ")));
        Assert.True(Engine.Live().Where(o => o.name.StartsWith("Tile ")).All(o => o.transform.position.z > Cube.position.z - 100));
        Assert.Equal(2275, Find("Player").GetComponent<PlayerMovement>().forwardForce);
        Assert.True(Find("Speed up").GetComponent<Text>().enabled);
        Assert.Equal("SPEED UP X2", Find("Speed up").GetComponent<Text>().text);
        float score = Object.FindObjectOfType<Difficulty>().score;
        // The score text is the score cut to a whole number.
        Assert.Equal(((int)score).ToString(), Find("Score").GetComponent<Text>().text);
        // Pausing saves the current score as the highscore. Steering off the track then ends the
        // run with a new highscore above it.
        Play(null, "click Pause");
        Assert.Equal(score, PlayerPrefs.GetFloat("Highscore"));
        string shown = Play(null, "click Resume", "hold a 3", "wait 200", "show");
        Assert.Contains("Panels: Restart menu, New highscore\n", shown);
        Assert.True(PlayerPrefs.GetFloat("Highscore") > score);
    }

    [Fact]
    public void ChosenSkinIsSavedAndWornInEveryScene()
    {
        // Level 31 and highscore 500 unlock Diamond. Its choice is saved as crown 3 and skin 12
        // and is worn again in Level 1.
        PlayerPrefs.SetInt("levelReached", 31);
        PlayerPrefs.SetFloat("Highscore", 500);
        string shown = Play("Collection", "click Diamond", "wait 1", "show");
        Assert.Contains("material Diamond, wearing [Diamond crown]", shown);
        Assert.Contains("Texts: Diamond marker 'Selected'\n", shown);
        Assert.Contains("ActiveCrownIndex=3, ActiveSkinIndex=12", shown);
        // The preview cube spins in the collection.
        Assert.True(Cube.angularVelocity.magnitude > 0);
        Play(null, "click Paint");
        Assert.Equal("Paint", Find("Player").GetComponent<Renderer>().material.name);
        Assert.Contains("material Diamond, wearing [Diamond crown]", Play("Level 1", "wait 1", "show"));
    }

    [Fact]
    public void PlayGamesSignsInUnlocksAchievementsAndReportsTheHighscore()
    {
        // With an old highscore of 40, the run passes the 50 achievement, and the leaderboard is
        // reported with 40 as its best.
        PlayerPrefs.SetFloat("Highscore", 40);
        string shown = Play("Endless", Then(EdgeLane, "wait 1900", "click Achievements", "hold a 3", "wait 200", "click Leaderboard"));
        Assert.Contains("Play Games: signed in as a local player", shown);
        Assert.Contains("Achievements: YOUR_ACHIEVEMENT_50_ID\n", shown);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best 40\n", shown);
    }
}
