/*
 * Drives the level menu: it shows 24 numbered buttons, enter opens the next unlocked level, a
 * locked one keeps the menu, and a finished level is listed as done. Each test starts from empty
 * saved progress.
 */
using UnityEngine;
using Xunit;

public class MenuTests : PlayTest
{
    [Fact]
    public void FirstLevelIsNextAndOpens()
    {
        Host.Start();
        Do("wait 1");
        var menu = Object.FindObjectOfType<MenuManager>();
        Assert.Equal(24, Levels.LevelStrings.Count);
        Assert.Equal("1", menu.transform.GetChild(0).GetComponent<LevelBehavior>().Text.text);
        Assert.Equal("24", menu.transform.GetChild(23).GetComponent<LevelBehavior>().Text.text);
        Assert.Equal(1, Printed("Level 1 next"));
        Do("enter");
        Assert.Equal(0, PlayerPrefs.GetInt("Level", -1));
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void LockedLevelDoesNotOpen()
    {
        Host.Start();
        // Right moves the selection to level 2, which is locked with nothing saved.
        Do("wait 1", "right", "enter");
        Assert.Equal(1, Printed("Level 2 locked"));
        Assert.Null(Object.FindObjectOfType<GameManager>());
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void FinishedLevelStaysDone()
    {
        Play(0);
        Do("right", "up", "left", "down", "wait 0.5", "click BackButton");
        Assert.Equal(1, Printed("Level 2 next"));
        // Left returns to level 1, which is replayed. The Printed counts add up over the whole
        // test, so level 2 is now reported as next for the second time.
        Do("left", "enter", "wait 2", "right", "up", "left", "down", "wait 0.5", "click BackButton");
        Assert.Equal(1, Printed("Level 1 done"));
        Assert.Equal(2, Printed("Level 2 next"));
    }
}
