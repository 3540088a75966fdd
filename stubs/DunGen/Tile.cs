// Stand-in for DunGen (namespace DunGen): the scene pieces. A Tile is a room placed by the start or a test,
// with its world-space Bounds set there; its Doorways are child components joined through ConnectedDoorway.
// DungenCharacter tracks, each frame, which active tile's bounds hold it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DunGen
{
    public class Tile : MonoBehaviour
    {
        public Bounds Bounds;

        // The doorways of this tile that lead into another tile.
        public List<Doorway> UsedDoorways
        {
            get
            {
                var used = new List<Doorway>();
                foreach (Doorway doorway in GetComponentsInChildren<Doorway>(true))
                {
                    if (doorway.ConnectedDoorway != null)
                    {
                        used.Add(doorway);
                    }
                }
                return used;
            }
        }
    }

    public class Doorway : MonoBehaviour
    {
        public Doorway ConnectedDoorway;

        public Tile Tile => GetComponentInParent<Tile>(true);
    }

    public class DungenCharacter : MonoBehaviour
    {
        public Tile CurrentTile { get; private set; }

        public event Action<DungenCharacter, Tile, Tile> OnTileChanged;

        public void SetTile(Tile tile)
        {
            if (tile == CurrentTile)
            {
                return;
            }
            Tile previous = CurrentTile;
            CurrentTile = tile;
            OnTileChanged?.Invoke(this, previous, tile);
        }

        private void Awake()
        {
            FindTile();
        }

        // In the physics step, as DunGen's tile triggers do, so a move is seen before the next Update.
        private void FixedUpdate()
        {
            FindTile();
        }

        // Outside every tile, the last tile is kept.
        private void FindTile()
        {
            Vector3 position = transform.position;
            if (CurrentTile != null && CurrentTile.isActiveAndEnabled && CurrentTile.Bounds.Contains(position))
            {
                return;
            }
            foreach (Tile tile in FindObjectsOfType<Tile>())
            {
                if (tile.Bounds.Contains(position))
                {
                    SetTile(tile);
                    return;
                }
            }
        }
    }

    public class GlobalProp : MonoBehaviour
    {
        public int PropGroupID;
    }

    public class LocalPropSet : MonoBehaviour
    {
        public GameObjectChanceTable Props = new GameObjectChanceTable();
    }

    [Serializable]
    public class GameObjectChanceTable
    {
        public List<GameObjectChance> Weights = new List<GameObjectChance>();
    }

    [Serializable]
    public class GameObjectChance
    {
        public GameObject Value;
    }

    // Culls the rooms away from the camera's tile; nothing is rendered here, so it only holds enabled.
    public class AdjacentRoomCulling : MonoBehaviour
    {
    }
}

namespace DunGen.DungeonCrawler
{
    // The icon shown on the minimap for an object; holds whether it is shown and its angle.
    public class MinimapIcon : MonoBehaviour
    {
        public bool IsShown { get; private set; } = true;

        public float Angle { get; private set; }

        public void Show()
        {
            IsShown = true;
        }

        public void Hide()
        {
            IsShown = false;
        }

        public void SetAngle(float angle)
        {
            Angle = angle;
        }
    }
}
