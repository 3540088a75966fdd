/*
 * Picks warp points for an enemy over a DunGen tile graph. Each GetMovePoint variant starts from a
 * seed tile (the enemy's area or the player's tile) and grows the set breadth-first through used
 * doorways for the given number of steps. It may then drop the seed, and it returns a random tile.
 * GetRandomPoint and GetRandomPointPlayerNear retry with larger depths and return that tile's
 * WayPointData, while RandomWarp moves the enemy into a room other than the player's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DunGen;
using UnityEngine;
using Random = UnityEngine.Random;

public class WayPointManager : SingletonMonoBehaviour<WayPointManager>
{
    public List<WayPointData> pointData;

    public EnemyBase enemy;

    private PlayerMapChecker mapChecker;

    private void Start()
    {
        // Cached once here, so the player-based queries need this Start to have run and
        // PlayerStateManager to be ready.
        mapChecker = SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker;
    }

    public void AddData(WayPointData d)
    {
        pointData.Add(d);
    }

    /// <summary>
    /// 引数のキャラクターが部屋にいるかを判定する
    /// </summary>
    public bool WithSameRoomAsPlayer(DungenCharacter dc)
    {
        Debug.Log(dc.CurrentTile?.ToString() + "/" + mapChecker.GetCurrentMapTile()?.ToString());
        // Tile references are compared directly, so if both are null the character counts as in
        // the player's room.
        if (mapChecker.GetCurrentMapTile() == dc.CurrentTile)
        {
            return true;
        }

        return false;
    }

    public WayPointData GetRandomPoint(int adjacentTileDepth = 3)
    {
        Tile tile = null;

        // Tries depths adjacentTileDepth through adjacentTileDepth + 4, which is 3 to 7 with the
        // default, and stops at the first non-null tile. The result is null if all five fail or if
        // the tile has no WayPointData child.
        for (int i = 0; i < 5; i++)
        {
            tile = GetMovePoint(adjacentTileDepth + i);
            if (tile != null) break;
        }


        WayPointData data = null;
        if (tile != null)
        {
            data = tile.GetComponentInChildren<WayPointData>();
        }

        return data;
    }
    
    public WayPointData GetRandomPointPlayerNear(int adjacentTileDepth = 3)
    {
        Tile tile = null;

        // Uses the same widening retry as GetRandomPoint, but around the player's tile.
        for (int i = 0; i < 5; i++)
        {
            tile = GetMovePointPlayerNear(adjacentTileDepth + i);
            if (tile != null) break;
        }


        WayPointData data = null;
        if (tile != null)
        {
            data = tile.GetComponentInChildren<WayPointData>();
        }

        return data;
    }

    public void RandomWarp(int loopcnt = 0)
    {
        // Allows at most five attempts: calls with loopcnt 0 to 4 try once each, and reaching 5
        // returns without warping.
        if (loopcnt == 5) return;  //念のため無限ループ防止

        // Depth stays 3 on every retry, so a retry only draws a new random tile.
        var tile = GetMovePointNotPlayer(3);
        if (tile != null)
        {
            var warp = tile.GetComponentInChildren<WayPointData>();
            if (warp != null)
            {
                warp.EnemyWarp(enemy.gameObject);
            }
            else
            {
                RandomWarp(loopcnt + 1);
            }
        }
        else
        {
            RandomWarp(loopcnt + 1);
        }
    }
    public Tile GetMovePointPlayerNear(int adjacentTileDepth = 2)
    {
        var tiles = new List<Tile>();

        if (mapChecker.GetCurrentMapTile() != null)
        {
            tiles.Add(mapChecker.GetCurrentMapTile());
        }

        // offset marks where the previous ring starts, so each step expands only the tiles added
        // in the last step. With depth 2, step 1 expands the seed and step 2 expands only its
        // neighbours.
        int offset = 0;

        for (int i = 0; i < adjacentTileDepth; i++)
        {
            // num is read before the inner loop, so tiles added during this step wait for the next
            // one.
            int num = tiles.Count;
            for (int j = offset; j < num; j++)
            {
                var doorways = tiles[j].UsedDoorways;

                foreach (var tileWithDoorWays in doorways.Select(x => x.ConnectedDoorway.Tile))
                {
                    // The Contains check keeps each tile in the list once, however many doorways
                    // lead to it.
                    if (tiles.Contains(tileWithDoorWays) == false) tiles.Add(tileWithDoorWays);
                }
            }

            offset = num;
        }

        // The player's own tile stays a candidate, so the result can be the room the player is in.
        return tiles.RandomAt();
    }


    public Tile GetMovePoint(int adjacentTileDepth = 2)
    {
        var tiles = new List<Tile>();

        // With no enemy area the list stays empty and nothing is expanded.
        if (enemy.GetCurrentArea() != null)
        {
            tiles.Add(enemy.GetCurrentArea());
        }

        int offset = 0;

        for (int i = 0; i < adjacentTileDepth; i++)
        {
            int num = tiles.Count;
            for (int j = offset; j < num; j++)
            {
                var doorways = tiles[j].UsedDoorways;

                foreach (var tileWithDoorWays in doorways.Select(x => x.ConnectedDoorway.Tile))
                {
                    if (tiles.Contains(tileWithDoorWays) == false) tiles.Add(tileWithDoorWays);
                }
            }

            offset = num;
        }

        // Dropping the seed means the enemy never picks the room it already occupies. With depth 0
        // the list ends up empty.
        tiles.Remove(enemy.GetCurrentArea());

        return tiles.RandomAt();
    }

    //プレイヤーと同じ部屋以外
    //プレイヤーのルームのカウントを高めにとってそれ以外をランダム
    public Tile GetMovePointNotPlayer(int adjacentTileDepth = 2)
    {
        var tiles = new List<Tile>();

        if (mapChecker.GetCurrentMapTile() != null)
        {
            tiles.Add(mapChecker.GetCurrentMapTile());
        }


        int offset = 0;

        for (int i = 0; i < adjacentTileDepth; i++)
        {
            int num = tiles.Count;
            for (int j = offset; j < num; j++)
            {
                var doorways = tiles[j].UsedDoorways;

                foreach (var tileWithDoorWays in doorways.Select(x => x.ConnectedDoorway.Tile))
                {
                    if (tiles.Contains(tileWithDoorWays) == false) tiles.Add(tileWithDoorWays);
                }
            }

            offset = num;
        }

        //プレイヤーと同じ部屋は抜く
        tiles.Remove(mapChecker.GetCurrentMapTile());

        // Since no tile was added twice, the single Remove above leaves no copy of the player's
        // tile. The list is empty when the player has no tile or no neighbours within reach.
        return tiles.RandomAt();
    }
}
