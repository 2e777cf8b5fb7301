/*
 * Owns one level's tile grid and the penguin on it. The constructor parses the level string into
 * tiles, scales and centres the container, pairs the teleporters when exactly two exist, and
 * places the penguin on tile (0, 0), marked as the start. Each frame the caller passes input
 * through SetInput and then calls Update. Update detects a win, finishes a pending teleport hop,
 * and times the delay that Complete reports. Moves wrap around the grid edges. Input is ignored
 * while any tile is not ready, the penguin is mid-hop, or a teleport is pending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class Map
{
    TileBehavior[,] tiles;
    Vector2Int size;

    PenguinBehavior electron;
    bool complete;
    float completeSince;

    bool troughPortal;
    Vector2Int outPortal;
    Vector2Int outDirection;

    bool isEnd;


    public Map(string mapString, PenguinBehavior electron, GameObject container)
    {
        isEnd = false;
        troughPortal = false;
        this.electron = electron;
        completeSince = 0;

        string[] lines = mapString.Split(new[] { '\n' });
        size = new Vector2Int(lines[0].Length, lines.Length);
        tiles = new TileBehavior[size.x, size.y];

        var maxSize = System.Math.Max(size.x, size.y);
        var scaleValue = 1.0f;

        // Grids larger than four cells on a side shrink to fit four units. For example, a 5x5 map
        // gets scale 4/5 = 0.8.
        if(maxSize > 4)
        {
            scaleValue = 4.0f / maxSize;
        }

        // Centres the grid on the origin. Width 3 at scale 1 shifts x by -(1.5 - 0.5) = -1, and
        // width 5 at scale 0.8 shifts it by -(2.5 - 0.5) * 0.8 = -1.6.
        container.transform.position = new Vector3(-(size.x / 2.0f - 0.5f) * scaleValue, 0, -(size.y / 2.0f - 0.5f) * scaleValue);
        container.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

        for (int x = 0; x < size.x; x++)
        {
            for (int y = 0; y < size.y; y++)
            {
                // Row order is flipped: the string's first line becomes y = size.y - 1, so its
                // last line holds (0, 0).
                tiles[x, y] = InstantiateManager.Instance.CreateTile(new Vector2Int(x, y), lines[size.y - y - 1][x], container);
            }
        }

        var teleportTiles = new List<TileBehavior>(2);

        foreach (var tile in tiles)
        {
            if(tile.IsTeleport())
            {
                teleportTiles.Add(tile);
            }
        }
        // Teleporters are linked only when exactly two exist; with any other count, no tile gets a
        // pair.
        if(teleportTiles.Count == 2)
        {
            teleportTiles[0].SetTeleportPair(teleportTiles[1]);
            teleportTiles[1].SetTeleportPair(teleportTiles[0]);
        }
        electron.Init(new Vector2Int(0, 0), tiles[0, 0]);
        tiles[0, 0].SetStartPosition();
        complete = false;
    }

    public void Update()
    {
        // complete latches once the penguin is back on the start tile with every tile active.
        // EndAnimation runs only at that moment.
        if (CheckWin() && !complete)
        {
            complete = true;
            EndAnimation();
        }

        // A teleport finishes only after the hop onto the portal ends. The penguin is placed on
        // the paired tile and moves one more step in the same direction. isEnd stops this once the
        // end animation has been triggered.
        if(MapReady() && electron.IsFinishedAnimation() && troughPortal && !isEnd)
        {
            troughPortal = false;
            electron.SetPosition(outPortal);
            Move(outDirection);

        }

        if(complete)
        {
            completeSince += Time.deltaTime;
        }
    }

    /// <summary>
    /// Used when the level is abandoned. isEnd limits the end animation, and the GameFinish call
    /// inside it, to one run.
    /// </summary>
    public void TriggerEnd()
    {
        if(!isEnd)
        {
            isEnd = true;
            EndAnimation();
        }
        
    }

    public bool Complete()
    {
        // completeSince only counts after the win, so this turns true about half a second later.
        return complete && completeSince > 0.5f;
    }

    public void Destroy()
    {
        GameObject.Destroy(electron.gameObject);
        foreach(var tile in tiles)
        {
            GameObject.Destroy(tile.gameObject);
        }
    }
    public void SetInput(int horisontal, int vertical)
    {
        if(complete || !MapReady())
        {
            return;
        }
        if(troughPortal)
        {
            return;
        }

        if (electron.IsFinishedAnimation())
        {
            if(horisontal!= 0 || vertical!=0)
            {
                // When both axes are set, horizontal wins, so a diagonal press moves left or
                // right.
                if (horisontal == 0)
                {
                    Move(new Vector2Int(0, vertical));
                }
                else
                {
                    Move(new Vector2Int(horisontal, 0));
                }
            }
        }
    }

    void Move(Vector2Int direction)
    {
        Vector2Int position = electron.GetPosition();
        Vector2Int newPosition = position + direction;

        // Adding the size before the modulo keeps wrapped indices non-negative. For example,
        // moving -1 from x = 0 on a 4-wide grid gives (-1 + 4) % 4 = 3.
        newPosition.x = (newPosition.x + size.x) % size.x;
        newPosition.y = (newPosition.y + size.y) % size.y;

        // When the current tile reports this direction as a back step, the penguin hops, and the
        // marks on both tiles are cleared with a zero vector instead of being set.
        if(tiles[position.x,position.y].IsBackStep(direction))
        {
            electron.Move(newPosition, direction, tiles[position.x, position.y], tiles[newPosition.x, newPosition.y]);
            tiles[position.x, position.y].SetStepFrom(Vector2Int.zero);
            tiles[newPosition.x, newPosition.y].SetStepTo(Vector2Int.zero);
            if(tiles[newPosition.x, newPosition.y].IsTeleport())
            {
                troughPortal = true;
                outPortal = tiles[newPosition.x, newPosition.y].TeleportPair.Position;
                outDirection = direction;
            }
            SetConnectionActive(false);
            return;
        }
        
        // A forward move needs three things: the target must accept the direction, the tile past a
        // teleporter must accept it too, and the current tile must allow leaving that way. The
        // start tile must also accept the direction itself.
        if(tiles[newPosition.x, newPosition.y].IsAvaible(direction) && CanJumpTroughTeleport(tiles[newPosition.x, newPosition.y], direction))
        {
            if(tiles[position.x, position.y].ValidOutDirection(direction))
            {
                if(!tiles[position.x, position.y].IsStartTile() || tiles[position.x, position.y].IsAvaible(direction))
                {
                    electron.Move(newPosition, direction, tiles[position.x, position.y], tiles[newPosition.x, newPosition.y]);
                    // Both ends record the step. For example, moving (1, 0) sets (1, 0) as the
                    // step on the old tile and (-1, 0) as the step from on the new tile.
                    tiles[position.x, position.y].SetStepTo(direction);
                    tiles[newPosition.x, newPosition.y].SetStepFrom(Utility.Reverse(direction));
                    if(tiles[newPosition.x, newPosition.y].IsTeleport())
                    {
                        troughPortal = true;
                        outPortal = tiles[newPosition.x, newPosition.y].TeleportPair.Position;
                        outDirection = direction;
                    }
                    // The connection highlight turns on only when a hop lands back on the start
                    // tile.
                    if(tiles[newPosition.x, newPosition.y].IsStartTile())
                    {
                        SetConnectionActive(true);
                    }
                    else
                    {
                        SetConnectionActive(false);
                    }                    
                }
            }
            
        }
    }

    /// <summary>
    /// For a teleporter target, checks the tile one step beyond its pair, with wrapping, because
    /// the penguin continues there. Any other tile always passes.
    /// </summary>
    bool CanJumpTroughTeleport(TileBehavior teleportTile, Vector2Int direction)
    {
        if(teleportTile.IsTeleport())
        {
            Vector2Int newPosition = teleportTile.TeleportPair.Position + direction;
            newPosition.x = (newPosition.x + size.x) % size.x;
            newPosition.y = (newPosition.y + size.y) % size.y;
            return tiles[newPosition.x, newPosition.y].IsAvaible(direction);
        }
        return true;
    }

    void SetConnectionActive(bool isActive)
    {
        Debug.Log("setActive: " + isActive);
        foreach(var tile in tiles)
        {
            tile.SetConnectionActive(isActive);
        }
    }

    void EndAnimation()
    {
        // Reports the finish to the Android bridge, then drops each tile after its own random
        // delay of 0.1 to 0.4 s.
        SingletonMonoBehaviour<AndroidInterface>.Instance.GameFinish();
        foreach(var tile in tiles)
        {
            tile.WaitAndFall(Random.Range(0.1f, 0.4f));
        }
    }

    bool MapReady()
    {
        foreach(var tile in tiles)
        {
            if(!tile.IsReady())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A win needs the penguin on the start tile and every tile reporting IsActive.
    /// </summary>
    bool CheckWin()
    {
        var position = electron.GetPosition();
        if(tiles[position.x,position.y].IsStartTile())
        {
            foreach(var tile in tiles)
            {
                if(!tile.IsActive())
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }
}
