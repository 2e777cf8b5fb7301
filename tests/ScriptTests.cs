/*
 * Unit checks of helpers that need no game scene: direction codes and vectors, the saved maximum
 * level, the shared Singleton, and AutoDestroy timing over stepped frames.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    [Fact]
    public void DirectionCodesRunClockwiseFromUp()
    {
        for (int code = 0; code < 4; code++)
        {
            // Converting each code 0 to 3 to a vector and back must give the same code.
            Assert.Equal(code, Utility.DirectionVectorToDirection(Utility.DirctionToDirectionVector(code)));
        }
        Assert.Equal(1, Utility.DirectionVectorToDirection(new Vector2Int(1, 0)));
        Assert.Equal(0, Utility.DirectionVectorToDirection(new Vector2Int(0, 1)));
        Assert.Equal(new Vector2Int(0, -1), Utility.Reverse(new Vector2Int(0, 1)));
        // A zero vector maps to -1, and code 4 maps to a zero vector.
        Assert.Equal(-1, Utility.DirectionVectorToDirection(Vector2Int.zero));
        Assert.Equal(Vector2Int.zero, Utility.DirctionToDirectionVector(4));
    }

    [Fact]
    public void MaxLevelIsOnlyRaised()
    {
        // A fresh prefs file means no level is saved yet, so loading gives -1.
        PlayerPrefs.path = Path.GetTempFileName();
        Assert.Equal(-1, Utility.LoadMaxLevel());
        Utility.SaveMaxLevel(2);
        Utility.SaveMaxLevel(1);
        Assert.Equal(2, Utility.LoadMaxLevel());
    }

    [Fact]
    public void SingletonIsShared()
    {
        Assert.Same(Singleton<List<int>>.Get(), Singleton<List<int>>.Get());
    }

    [Fact]
    public void AutoDestroyRemovesItsObjectAfterDelay()
    {
        Player.Reset();
        var prefab = new GameObject("Effect") { isPrefab = true };
        prefab.AddComponent<AutoDestroy>().delayTime = 1;
        var copy = Object.Instantiate(prefab);
        // 54 frames at 1/60 s is 0.9 s, still short of the 1 s delay.
        for (int frame = 0; frame < 54; frame++)
        {
            Player.Frame(1 / 60f);
        }
        Assert.False(copy == null);
        for (int frame = 0; frame < 12; frame++)
        {
            // Twelve more frames bring the total to 1.1 s, past the delay.
            Player.Frame(1 / 60f);
        }
        Assert.True(copy == null);
        // Only the instance is destroyed; the prefab it was copied from stays.
        Assert.False(prefab == null);
    }
}
