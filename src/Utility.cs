/*
 * Converts between grid direction vectors and indices 0 to 3, reverses directions, and keeps the
 * highest level reached in PlayerPrefs.
 */
using UnityEngine;

public static class Utility
{
    public static int DirectionVectorToDirection(Vector2Int direction)
    {
        // X is checked first, so (1,1) maps to 1; the zero vector maps to -1.
        if (direction.x == 1)
        {
            return 1;
        }
        else if (direction.x == -1)
        {
            return 3;
        }
        else if (direction.y == 1)
        {
            return 0;
        }
        else if (direction.y == -1)
        {
            return 2;
        }
        else
        {
            return -1;
        }
    }

    public static Vector2Int DirctionToDirectionVector(int direction)
    {
        switch (direction)
        {
            case 0:
                return new Vector2Int(0, 1);
            case 1:
                return new Vector2Int(1, 0);
            case 2:
                return new Vector2Int(0, -1);
            case 3:
                return new Vector2Int(-1, 0);
        }

        // Any index outside 0 to 3 yields the zero vector.
        return new Vector2Int();
    }

    public static Vector2Int Reverse(Vector2Int direction)
    {
        return new Vector2Int(direction.x * (-1), direction.y * (-1));
    }

    public static void SaveMaxLevel(int level)
    {
        // Stores only a higher value, so the saved level never goes down.
        if (level > LoadMaxLevel())
        {
            PlayerPrefs.SetInt("maxLevel", level);
        }
    }

    public static int LoadMaxLevel()
    {
        // Returns -1 when nothing has been saved yet.
        return PlayerPrefs.GetInt("maxLevel", -1);
    }
}
