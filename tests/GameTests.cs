/*
 * Drives the game through Program.Run with a scripted list of commands and checks the printed
 * status lines. Play resets the saved level and levelSelect.call, captures the console and turns
 * each ';' into a line break, so every command yields one frame line.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, since the engine's state is static.
public class GameTests
{
    static string Play(string commands, int saved = 0)
    {
        // Written to the prefs file first, so progress left by an earlier test never leaks in.
        PlayerPrefs.SetInt("level", saved);
        levelSelect.call = false;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        Program.Run(new StringReader(commands.Replace(';', '\n')));
        return output.ToString();
    }

    [Fact]
    public void LevelSelectNamesButtonsAndLocksLevelsPastTheSavedOne()
    {
        Assert.EndsWith("locked\nscene 1, saved level 10\n", Play("load 1;click 12", 10));
        var buttons = Object.FindObjectOfType<levelSelect>().allLevels;
        Assert.Equal(Enumerable.Range(1, 200).Select(n => n + ""), buttons.Select(b => b.name));
        Assert.Equal(11, buttons.Count(b => b.interactable));
    }

    [Fact]
    public void PickedLevelAboveHundredStartsWithItsWholeTower()
    {
        Assert.Contains("LEVEL 150, SCORE 0, rings 306,", Play("load 1;click 150", 160));
        Assert.Equal("Finish", Object.FindObjectOfType<rotator>().transform.GetChild(306).gameObject.tag);
    }

    [Fact]
    public void BackLoadsTheMenu() => Assert.EndsWith("\nscene 0, saved level 0\n", Play("load 1;back"));

    [Fact]
    public void WithoutAPickTheSavedLevelPlays() => Assert.Contains("LEVEL 4, SCORE 0, rings 14,", Play("load 2", 3));

    /// <summary>
    /// Smashes in a row score 1, 2 and 3, six in all, and take the tower from 8 rings to 5.
    /// </summary>
    [Fact]
    public void SmashesInARowScoreOneMoreEach() => Assert.Contains("SCORE 6, rings 5,", Play("load 2;down;hit enemy;hit enemy;hit enemy"));

    /// <summary>
    /// One smash scores 1, the bounce after release resets the streak, and the next smash scores 1
    /// again: 2 in all, 6 rings left.
    /// </summary>
    [Fact]
    public void BounceOnAPlateEndsTheStreak() => Assert.Contains("SCORE 2, rings 6,", Play("load 2;down;hit enemy;up;hit plane;down;hit enemy"));

    [Fact]
    public void SmashIntoAPlateEndsTheRun() => Assert.Matches("rings 8, .*, RETRY\n$", Play("load 2;down;hit plane;hit enemy"));

    [Fact]
    public void FinishShowsCompleteAndSavesTheNextLevel()
    {
        string win = ";down" + string.Concat(Enumerable.Repeat(";hit enemy", 8)) + ";hit Finish";
        Assert.Matches("saved level 1, .*, COMPLETE\n$", Play("load 2" + win));
        // Winning a replayed level 1 keeps the saved level at 3 instead of lowering it.
        Assert.Matches("saved level 3, .*, COMPLETE\n$", Play("load 1;click 1" + win, 3));
    }

    [Fact]
    public void KeyCChangesTheColoursAndKeyBPauses()
    {
        // lines[0] follows load and lines[1] follows key c; the pause message from key b comes
        // before its own frame line, so it is lines[2].
        string[] lines = Play("load 2;key c;key b").Split('\n');
        Assert.NotEqual(lines[0].Split("colour")[1], lines[1].Split("colour")[1]);
        Assert.Equal("paused", lines[2]);
    }

    /// <summary>
    /// Sixty degrees a second at 1/60 s per frame: one degree after load, two after the next
    /// command.
    /// </summary>
    [Fact]
    public void TowerTurnsEachFrame() => Assert.Matches("tower 1,.*\n.*tower 2,", Play("load 2;x"));

    [Fact]
    public void LoadedAdShowsOnce() => Assert.Single(Play("load 2;ad;ad").Split('\n'), "ad shown");
}
