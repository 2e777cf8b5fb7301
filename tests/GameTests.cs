/*
 * Plays the game end to end through Host commands: splash to menu to game, winning levels by keys
 * and swipes, reset, back, quit and the ad callback. MapRuleTests then checks single movement
 * rules on chosen levels. The PlayTest constructor gives each test a fresh prefs file and its own
 * console capture, so saved levels and Printed counts cover only that test.
 */
using UnityEngine;
using Xunit;

public class GameTests : PlayTest
{
    [Fact]
    public void SplashLeadsToTheMenuAfterOneSecond()
    {
        Host.Start();
        Assert.NotNull(Object.FindObjectOfType<Splash>());
        Do("wait 0.1");
        Assert.Null(Object.FindObjectOfType<Splash>());
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
        // No level is saved yet, so enter opens the first level.
        Do("enter");
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Assert.NotNull(Object.FindObjectOfType<AndroidInterface>());
        // GameStart must be recorded exactly once, not once per scene.
        Assert.Single(Activity.calls, "GameStart");
    }

    [Fact]
    public void KeysCloseTheLoopAndTheNextLevelFollows()
    {
        var game = Play(0);
        var oldMap = game.currentMap;
        var oldTile = Tile(0, 0);
        var oldPenguin = Object.FindObjectOfType<PenguinBehavior>();
        // The four moves visit every tile of the two-wide first level and end back at (0,0), which
        // closes the loop.
        Do("right", "up", "left", "down");
        Assert.Contains("GameFinish", Activity.calls);
        // GameFinish is reported at once, but the saved level only changes after the 0.5 s wait.
        Assert.Equal(0, PlayerPrefs.GetInt("Level", -1));
        Do("wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("Level", -1));
        Assert.Equal(1, Printed("Win"));
        Assert.NotSame(oldMap, game.currentMap);
        // The next map already exists, but its title line appears only after another second.
        Assert.Equal(0, Printed("关卡2"));
        Do("wait 1");
        Assert.Equal(1, Printed("关卡2"));
        Assert.Equal(1, Printed(Levels.HelpText[1]));
        // Unity's == null is true for destroyed objects, so this shows the old tile and penguin
        // outlive the new map until the later 1.5 s wait.
        Assert.False(oldTile == null || oldPenguin == null);
        Do("wait 1.5");
        Assert.True(oldTile == null && oldPenguin == null);
    }

    [Fact]
    public void ALevelWonSoonAfterTheLastOneLeavesNoOldMapBehind()
    {
        Play(0);
        var firstTile = Tile(0, 0);
        Do("right", "up", "left", "down");
        // Held right closes level 2's loop as soon as its tiles land, before level 1's map is gone.
        for (var frame = 0; frame < 300; frame++)
        {
            // The key is added before each of the 300 frames, five seconds at 1/60 s, so right
            // stays held while level 2's tiles land.
            Input.held.Add(KeyCode.RightArrow);
            Player.Frame(1 / 60f);
        }
        Do("wait 3");
        Assert.Equal(2, PlayerPrefs.GetInt("Level", -1));
        Assert.True(firstTile == null);
    }

    [Fact]
    public void SwipesMoveThePenguin()
    {
        Play(1);
        // Three right swipes are enough to finish level index 1, which sets the saved level to 2.
        Do("swipe right", "swipe right", "swipe right", "wait 0.5");
        Assert.Equal(2, PlayerPrefs.GetInt("Level", -1));
    }

    [Fact]
    public void ResetRebuildsTheSameLevel()
    {
        var game = Play(0);
        var oldMap = game.currentMap;
        // The wait of 3 lets the rebuilt tiles land before the checks.
        Do("right", "click ResetButton", "wait 3");
        Assert.NotSame(oldMap, game.currentMap);
        Assert.Equal(Vector2Int.zero, Penguin);
        Assert.Equal(Vector2Int.zero, Tile(0, 0).GetStepTo());
        // The title prints twice: once when the level opens and once after the reset.
        Assert.Equal(2, Printed("关卡1"));
    }

    [Fact]
    public void BackButtonLoadsTheMenu()
    {
        Play(0);
        Do("click BackButton");
        Assert.Null(Object.FindObjectOfType<GameManager>());
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void TheLastLevelShowsTheWinPanelOnce()
    {
        // Index 23 is the last of the 24 levels.
        Play(23);
        Do("up", "right", "up", "up", "right", "right", "up", "up", "right", "right", "right",
            "up", "right", "down", "down", "left", "left", "down", "down", "down", "left", "left", "wait 1");
        Assert.Equal(24, PlayerPrefs.GetInt("Level", -1));
        Assert.Equal(1, Printed("won the game!!!!"));
        Do("wait 2");
        // Two more seconds change neither the saved level nor the Win count, so nothing moves past
        // the last level.
        Assert.Equal(24, PlayerPrefs.GetInt("Level", -1));
        Assert.Equal(1, Printed("Win"));
        Do("click WinBackButton");
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void EscapeQuits()
    {
        Play(0);
        // The back command takes the quit path, which both records Quit and stops the player.
        Do("back");
        Assert.Contains("Quit", Activity.calls);
        Assert.True(Player.quit);
    }

    [Fact]
    public void AdCallbackRunsWhenTheAdHasPlayed()
    {
        Host.Start();
        var played = false;
        SingletonMonoBehaviour<AndroidInterface>.Instance.PlayAd(() => played = true);
        Do("wait 0.1");
        Assert.True(played);
    }
}

/// <summary>The rules that play rests on, through Map as GameManager builds it.</summary>
public class MapRuleTests : PlayTest
{
    [Fact]
    public void FixedPathTileKeepsToItsPath()
    {
        Play(2);
        Do("right");
        Assert.Equal(new Vector2Int(0, 0), Penguin);
        Do("left");
        Assert.Equal(new Vector2Int(1, 0), Penguin);
        Do("up");
        Assert.Equal(new Vector2Int(1, 0), Penguin);
        Do("down");
        Assert.Equal(new Vector2Int(1, 1), Penguin);
    }

    [Fact]
    public void CoolerCannotBeEnteredAndCountsAsDone()
    {
        Play(6);
        // Tile (1,1) of level 6 is already active before any move.
        Assert.True(Tile(1, 1).IsActive());
        Do("up", "right");
        // The move right toward (1,1) is refused, leaving the penguin at (0,1).
        Assert.Equal(new Vector2Int(0, 1), Penguin);
    }

    [Fact]
    public void TeleportCarriesThePenguinOnInTheSameDirection()
    {
        Play(10);
        Do("right", "wait 0.1");
        Assert.Equal(new Vector2Int(0, 2), Penguin);
        // The teleport target records a step to (1,0), the same right direction as the key.
        Assert.Equal(new Vector2Int(1, 0), Tile(2, 2).GetStepTo());
    }

    [Fact]
    public void AHopOverTheEdgeOfATwoWideGridWrapsAndEndsAtFullSize()
    {
        Play(0);
        var penguin = Object.FindObjectOfType<PenguinBehavior>().transform;
        var farthest = 0f;
        Input.held.Add(KeyCode.LeftArrow);
        for (var frame = 0; frame < 30; frame++)
        {
            Player.Frame(1 / 60f);
            // Min keeps the most negative x, the farthest point past the left edge.
            farthest = System.Math.Min(farthest, penguin.localPosition.x);
        }
        Assert.Equal(new Vector2Int(1, 0), Penguin);
        // The hop reaches about half a tile past the edge before wrapping to (1,0).
        Assert.Equal(-0.5f, farthest, 0.05f);
        Assert.Equal(1f, penguin.localScale.x);
    }

    [Fact]
    public void StepBackUndoesTheLastLink()
    {
        Play(0);
        Do("right", "left");
        Assert.Equal(new Vector2Int(0, 0), Penguin);
        Assert.Equal(Vector2Int.zero, Tile(0, 0).GetStepTo());
        // Both ends of the link are cleared, not just the penguin's position.
        Assert.Equal(Vector2Int.zero, Tile(1, 0).GetStepFrom());
    }

    [Fact]
    public void NoWinUntilEveryTileIsOnTheLoop()
    {
        Play(0);
        // Two rights end back at (0,0) without covering the loop, so even after a second nothing
        // is finished or saved.
        Do("right", "right", "wait 1");
        Assert.Equal(new Vector2Int(0, 0), Penguin);
        Assert.DoesNotContain("GameFinish", Activity.calls);
        Assert.Equal(0, PlayerPrefs.GetInt("Level", -1));
    }
}
