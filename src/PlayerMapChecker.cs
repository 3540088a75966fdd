/*
 * Tracks which dungeon tile the player is on by attaching a DungenCharacter and reacting to its
 * tile-change event. Each change adds the tile just left to a distinct-room count, updates the
 * current and previous tiles, and can rebuild the set of tiles within AdjacentTileDepth doorways.
 * It then shows the room's localized name and publishes onChangeMap. IsWithNear runs the same
 * breadth-first walk to test whether another character is close.
 */
using System.Collections.Generic;
using UnityEngine;
using DunGen;
using UnityEngine.UI;
using UniRx;
using EasySelect;
using System;
using System.Linq;

//プレイヤーが現在いるマップチップを取得する
public class PlayerMapChecker : MonoBehaviour
{
    /// <summary>
    /// Added at runtime in Start; its tile-change event drives every update in this class.
    /// </summary>
    DungenCharacter character;
    DunGen.Tile currentMap;
    DunGen.Tile prevMap;

    //隣接する部屋をカウントして保持しておく
    public List<DunGen.Tile> visibleTiles;

    public bool checkAdjacentTile = true;

    public int AdjacentTileDepth = 1;

    public UnityEngine.UI.Text itemDebugText;

    public Subject<PlayerMapChecker> onChangeMap = new Subject<PlayerMapChecker>();

    /// <summary>
    /// Instance IDs of tiles the player has left, each stored once; the list's size is what
    /// GetTotalRoomCount reports.
    /// </summary>
    List<int> moveRoomCount = new List<int>();

    //何かしらの理由で他のマップに移動したり戻ったりした際の部屋数カウント

    void Start()
    {
        character = this.gameObject.AddComponent<DungenCharacter>();
        character.OnTileChanged += OnCharacterTileChanged;
        // Takes whatever tile DungenCharacter reports now, before any change event has arrived.
        currentMap = character.CurrentTile;
        moveRoomCount = new List<int>();
        lastRoomChangeTime = DateTime.Now;
    }

    void OnCharacterTileChanged(DungenCharacter character, DunGen.Tile previousTile, DunGen.Tile newTile)
    {
        // Only the tile being left is counted, so the starting tile is counted when the player
        // first leaves it.
        if (previousTile != null && previousTile.gameObject != null)
        {
            var instanceId = previousTile.gameObject.GetInstanceID();
            if (moveRoomCount.Any(x => x == instanceId) == false)
            {
                moveRoomCount.Add(instanceId);
            }
        }

        prevMap = previousTile;
        currentMap = newTile;

        // The neighbour set, room name and debug text are all updated before onChangeMap
        // subscribers are notified.
        if (checkAdjacentTile)
        {
            CheckAdjacentRoom();
        }
        if (currentMap != null)
        {
            this.roomName = currentMap.gameObject.GetComponent<DungenRoomName>();
        }
        else
        {
            this.roomName = null;
        }
        if (GameManager.Instance.debugMode && currentMap != null && itemDebugText != null)
        {
            var items = currentMap.gameObject.GetComponentsInChildren<SelectorInventoryItemObject>();
            itemDebugText.text = $"この部屋にはアイテムが{items.Length}個あります";
        }
        if (roomName != null)
        {
            roomNameLable.Localize(roomName.roomNameKey);
            if (inRoomList.Any(x => x == roomName) == false)
            {
                inRoomList.Add(roomName);
            }
        }
        else
        {
            roomNameLable.Reset();
        }
        onChangeMap.OnNext(this);
        // Reset after notifying, so GetLastRoomChangeTime gives seconds since the last tile
        // change; Start also sets it, so the first reading counts from startup.
        lastRoomChangeTime = DateTime.Now;
    }
    DateTime lastRoomChangeTime;

    public double GetLastRoomChangeTime()
    {
        var t = DateTime.Now - this.lastRoomChangeTime;
        Debug.Log("最後に部屋を変更してからの時間=" + t.TotalSeconds);
        return t.TotalSeconds;
    }

    public GameObject GetCurrentMap()
    {
        if (currentMap != null)
        {
            return currentMap.gameObject;
        }
        return null;
    }
    public GameObject GetPrevMap()
    {
        return prevMap.gameObject;
    }

    public DunGen.Tile GetCurrentMapTile()
    {
        return this.currentMap;
    }

    public DunGen.Tile GetPrevMapTile()
    {
        return this.prevMap;

    }

    public int GetTotalRoomCount()
    {
        return moveRoomCount.Count;
    }

    public List<UnityEngine.GameObject> GetVisibleTilesMap()
    {
        List<UnityEngine.GameObject> maps = new List<UnityEngine.GameObject>();
        if (visibleTiles != null)
        {
            for (int i = 0; i < visibleTiles.Count; i++)
            {
                maps.Add(visibleTiles[i].gameObject);
            }
        }

        return maps;
    }

    /// <summary>
    /// Breadth-first walk: each pass expands only the tiles added in the previous pass (indices
    /// startIndex to start) through their used doorways, and Contains skips duplicates. For
    /// example, with depth 1 and a room with two doors, the list becomes the current tile plus two
    /// neighbours.
    /// </summary>
    public void CheckAdjacentRoom()
    {
        if (visibleTiles == null)
        {
            visibleTiles = new List<Tile>();
        }
        visibleTiles.Clear();

        if (currentMap != null)
        {
            visibleTiles.Add(currentMap);
        }
        var startIndex = 0;
        for (int i = 0; i < AdjacentTileDepth; i++)
        {
            var start = visibleTiles.Count;
            for (int j = startIndex; j < start; j++)
            {
                foreach (var doorway in visibleTiles[j].UsedDoorways)
                {
                    var nextTile = doorway.ConnectedDoorway.Tile;

                    if (visibleTiles.Contains(nextTile) == false)
                    {
                        visibleTiles.Add(nextTile);
                    }
                }
            }
            startIndex = start;
        }
        // The current tile is dropped, so visibleTiles holds only neighbours; when the current
        // tile is null nothing is seeded and the list stays empty.
        visibleTiles.Remove(currentMap);
    }

    /// <summary>
    /// Same walk as CheckAdjacentRoom, but into a local list that keeps the current tile, so a
    /// target on the player's own tile counts as near; depth 0 checks only that tile.
    /// </summary>
    public bool IsWithNear(DungenCharacter targetChara, int adjacentCheckDepth = 1)
    {
        List<Tile> visible = new List<Tile>();
        if (currentMap != null)
        {
            visible.Add(currentMap);
        }
        var startIndex = 0;
        for (int i = 0; i < adjacentCheckDepth; i++)
        {
            var start = visible.Count;
            for (int j = startIndex; j < start; j++)
            {
                foreach (var doorway in visible[j].UsedDoorways)
                {
                    var nextTile = doorway.ConnectedDoorway.Tile;

                    if (visible.Contains(nextTile) == false)
                    {
                        visible.Add(nextTile);
                    }
                }
            }
            startIndex = start;
        }

        bool isNear = false;
        for (int i = 0; i < visible.Count; i++)
        {
            if (visible[i] == targetChara.CurrentTile)
            {
                isNear = true;
                break;
            }
        }
        return isNear;
    }
    public DungenRoomName roomName;

    /// <summary>
    /// Each named room entered is added once, compared by reference.
    /// </summary>
    public List<DungenRoomName> inRoomList = new List<DungenRoomName>();

    //現在いる部屋に名前があれば登録
    public EasySelect.LocalizeText roomNameLable;

}
