/*
 * Each test walks a table of cases or a loop of short steps through Play and checks one rule. The
 * rules are medal and skin thresholds, the level lock, ad timing, tile choice by score, the track
 * edges, drag levels, levelReached and the refusal of bad commands. Loops that set prefs clear
 * them first, since each case needs its own saved values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, their branches and edges, one test for each part.
public class RuleTests : Playing
{
    [Fact]
    public void MedalsCompareTheScoreWithTheOldHighscoreAndShowOnce()
    {
        // Old best 40 with no medal yet gives the Bronze medal and saves it. Old best 50 still
        // gives a new highscore but no medal, so the medal goes by the old best. A medal already
        // unlocked is not shown again and stays saved.
        foreach (var (best, unlocked, medal) in new[] { (40f, 0, true), (50f, 0, false), (40f, 1, false) })
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetFloat("Highscore", best);
            PlayerPrefs.SetInt("BronzeUnlocked", unlocked);
            string shown = Play("Endless", Then(EdgeLane, "wait 1900", "hold a 3", "wait 200", "show"));
            Assert.Contains("Panels: Restart menu, New highscore", shown);
            Assert.Equal(medal, shown.Contains("Bronze medal"));
            Assert.Equal(medal || unlocked == 1, PlayerPrefs.GetInt("BronzeUnlocked") == 1);
        }
    }

    [Fact]
    public void SkinsUnlockAtTheirThresholdsAndLevelsPastTheReachedOneAreLocked()
    {
        // With no saved prefs, only Level 1 is open.
        Assert.Contains("Level 1, Level 2 (locked)", Play("Level Select1", "show"));
        // Level 5 keeps Green locked and level 6 opens it. Highscore 49.9 keeps Bronze locked and
        // 50 opens it. Level 30 keeps Galaxy locked and 31 opens it. At level 31, 499 keeps
        // BlueFlame and Diamond locked; at level 30, 500 opens BlueFlame but not Diamond.
        foreach (var (level, best, expected) in new (int, float, string)[]
        {
            (5, 49.9f, "Classic, Green (locked)|Gold (locked), Flame (locked), BlueFlame (locked), Diamond (locked)|Galaxy (locked), Bronze (locked)"),
            (6, 50, "Green, Red (locked)|Bronze, Silver (locked)"),
            (30, 500, "Rainbow, Galaxy (locked)|BlueFlame, Diamond (locked)"),
            (31, 499, "Galaxy, Bronze|Flame, BlueFlame (locked), Diamond (locked)"),
        })
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("levelReached", level);
            PlayerPrefs.SetFloat("Highscore", best);
            string shown = Play("Collection", "show");
            foreach (string part in expected.Split('|'))
            {
                Assert.Contains(part, shown);
            }
        }
    }

    [Fact]
    public void AdsWaitForMoreThanEightEndlessOrThirteenLevelLoadsAndThirtyFiveSeconds()
    {
        // Steering hard right for 20 and waiting 40 drops the cube off. In Endless, the first
        // seven falls bring no ad and the eighth does. Thirteen falls in Level 1 give 14 loads,
        // counting the opening one, and no ad.
        string[] fallOff = { "hold d 20", "wait 40" };
        Play("main2", "wait 1760", "click Tap", "click Play", "click Pause", "click Endless");
        Assert.DoesNotContain("Ad shown", Play(null, Repeat(7, fallOff)));
        Assert.Contains("Ad shown", Play(null, fallOff));
        string levels = Play("Level 1", Repeat(13, fallOff));
        Assert.Equal(14, Regex.Matches(levels, "Scene Level 1\n").Count);
        Assert.DoesNotContain("Ad shown", levels);
    }

    [Fact]
    public void TileKindsFollowTheScoreAndNeverRepeat()
    {
        Play("Endless", EdgeLane);
        Difficulty difficulty = Object.FindObjectOfType<Difficulty>();
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<(int kind, float score)> tiles = new List<(int, float)>();
        // Records each new tile with the score at which it first appears, until the score reaches
        // 45 or 2400 waits pass.
        for (int frame = 0; frame < 2400 && difficulty.score < 45; frame++)
        {
            foreach (GameObject tile in Engine.Live().Where(o => o.name.StartsWith("Tile ") && seen.Add(o)))
            {
                tiles.Add((int.Parse(tile.name.Substring(5)), difficulty.score));
            }
            Play(null, "wait 1");
        }
        // Below score 20, only kinds 0 to 5 appear, and below 40 only 0 to 13. Kinds 6 and up
        // appear past 20, and 14 and up past 40. No kind follows itself.
        Assert.All(tiles.Where(t => t.score < 20), t => Assert.InRange(t.kind, 0, 5));
        Assert.All(tiles.Where(t => t.score < 40), t => Assert.InRange(t.kind, 0, 13));
        Assert.Contains(tiles, t => t.score > 20 && t.kind >= 6);
        Assert.Contains(tiles, t => t.score > 40 && t.kind >= 14);
        Assert.All(tiles.Zip(tiles.Skip(1)), pair => Assert.NotEqual(pair.First.kind, pair.Second.kind));
    }

    [Fact]
    public void CubeIsHeldOnTheTrackAndReleasedPastEitherEdge()
    {
        foreach (string key in new[] { "d", "a" })
        {
            Play("Level 1", "hold " + key + " 12");
            Rigidbody cube = Cube;
            for (int frame = 0; frame < 42; frame++)
            {
                float x = cube.position.x;
                Play(null, "wait 1");
                // The x is read before each step. Past 7.6 on the right or -7.8 on the left, the
                // constraints are lifted; until then the height stays exactly 1. After 42 steps
                // the cube has fallen.
                bool released = x > 7.6f || x < -7.8f;
                Assert.Equal(released, cube.constraints == RigidbodyConstraints.None);
                Assert.True(released || cube.position.y == 1);
            }
            Assert.True(cube.position.y < 1);
        }
    }

    [Fact]
    public void DragLevelsSlowTheCube()
    {
        // These levels give drag 0.5 and forward force 2100; all others give 0 and 2200.
        int[] dragLevels = { 20, 22, 23, 26, 27, 28, 30 };
        for (int n = 1; n <= 30; n++)
        {
            Play("Level " + n);
            Assert.Equal(dragLevels.Contains(n) ? 0.5f : 0, Cube.drag);
            Assert.Equal(dragLevels.Contains(n) ? 2100 : 2200, Find("Player").GetComponent<PlayerMovement>().forwardForce);
        }
    }

    [Fact]
    public void ReplayingAnEarlierLevelNeverLowersLevelReached()
    {
        // levelReached only rises: finishing level 1 with 5 stored keeps 5.
        PlayerPrefs.SetInt("levelReached", 5);
        Play("Level 1", Then(EdgeLane, "wait 100"));
        Assert.True(Find("Level complete").active);
        Assert.Equal(5, PlayerPrefs.GetInt("levelReached"));
    }

    [Fact]
    public void StartRefusesHiddenLockedAndMistypedCommandsChangingNothing()
    {
        // Play is hidden before the tap and Nothing is no button here, and the last four lines are
        // each rejected as Not a command. None of them moves time, changes the scene or writes
        // prefs, and Green in the Collection is refused as locked.
        string shown = Play("main2", "click Play", "click Nothing", "hold x 5", "wait -1", "touch left 3", "jump");
        Assert.Equal(0, Time.time);
        Assert.Equal("main2", Scene);
        Assert.Contains("Can't click 'Play': hidden", shown);
        Assert.Contains("Can't click 'Nothing': no such button here", shown);
        Assert.Equal(4, Regex.Matches(shown, "Not a command").Count);
        Assert.Contains("Can't click 'Green': locked", Play("Collection", "click Green"));
        Assert.Empty(PlayerPrefs.values);
    }
}
