using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>Runs the game through the example host, with its own saved progress and captured output.</summary>
public abstract class PlayTest
{
    readonly StringWriter output = new StringWriter();

    protected PlayTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
    }

    protected AndroidJavaObject Activity => new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

    protected Vector2Int Penguin => Object.FindObjectOfType<PenguinBehavior>().GetPosition();

    protected void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Command(command);
        }
    }

    /// <summary>Opens the level from the menu, with the levels before it done, and waits for the tiles to land.</summary>
    protected GameManager Play(int level)
    {
        Utility.SaveMaxLevel(level - 1);
        Host.Start();
        Do("wait 1", "enter", "wait 2");
        return Object.FindObjectOfType<GameManager>();
    }

    protected TileBehavior Tile(int x, int y)
    {
        foreach (Transform child in Object.FindObjectOfType<PenguinBehavior>().transform.parent)
        {
            var tile = child.GetComponent<TileBehavior>();
            if (tile != null && tile.Position == new Vector2Int(x, y))
            {
                return tile;
            }
        }
        return null;
    }

    /// <summary>How many printed lines read exactly so.</summary>
    protected int Printed(string line)
    {
        return output.ToString().Split('\n').Count(l => l.Trim() == line);
    }
}
