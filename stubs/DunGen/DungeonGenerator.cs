// Stand-in for DunGen (namespace DunGen): no dungeon is generated. The tiles and doorways are components that
// the start or a test places in the scene; Generate() picks the seed, gathers those tiles as the current
// dungeon, runs the registered post-process steps and raises the status changes Generating then Complete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DunGen
{
    public enum GenerationStatus
    {
        NotStarted,
        Generating,
        PostProcessing,
        Complete,
    }

    public enum PostProcessPhase
    {
        BeforeBuiltIn,
        AfterBuiltIn,
    }

    public class Dungeon
    {
        public readonly List<Tile> AllTiles = new List<Tile>();
    }

    [Serializable]
    public class DungeonGenerator
    {
        public int Seed;
        public bool ShouldRandomizeSeed = true;

        private readonly List<(Action<DungeonGenerator> step, int priority, PostProcessPhase phase)> _PostProcessSteps =
            new List<(Action<DungeonGenerator>, int, PostProcessPhase)>();

        public int ChosenSeed { get; private set; }

        public GenerationStatus Status { get; private set; }

        public bool IsGenerating { get; private set; }

        // Set when a generator only gathers statistics; such runs never happen here.
        public bool IsAnalysis { get; private set; }

        public Dungeon CurrentDungeon { get; private set; }

        public event Action<DungeonGenerator, GenerationStatus> OnGenerationStatusChanged;

        // Raised when a layout fails and generation starts over; placed tiles never fail here.
        public event Action Retrying;

        public void RegisterPostProcessStep(Action<DungeonGenerator> postProcessCallback, int priority = 0, PostProcessPhase phase = PostProcessPhase.AfterBuiltIn)
        {
            _PostProcessSteps.Add((postProcessCallback, priority, phase));
        }

        public bool Generate()
        {
            IsGenerating = true;
            ChosenSeed = ShouldRandomizeSeed ? UnityEngine.Random.Range(0, int.MaxValue) : Seed;
            ChangeStatus(GenerationStatus.Generating);

            var dungeon = new Dungeon();
            dungeon.AllTiles.AddRange(UnityEngine.Object.FindObjectsOfType<Tile>(true));
            CurrentDungeon = dungeon;

            ChangeStatus(GenerationStatus.PostProcessing);
            foreach (var entry in _PostProcessSteps.OrderBy(s => s.phase).ThenBy(s => s.priority).ToList())
            {
                entry.step(this);
            }

            IsGenerating = false;
            ChangeStatus(GenerationStatus.Complete);
            return true;
        }

        private void ChangeStatus(GenerationStatus status)
        {
            Status = status;
            OnGenerationStatusChanged?.Invoke(this, status);
        }
    }

    public class RuntimeDungeon : MonoBehaviour
    {
        public DungeonGenerator Generator = new DungeonGenerator();
        public bool GenerateOnStart = true;

        private void Start()
        {
            if (GenerateOnStart)
            {
                Generate();
            }
        }

        public void Generate()
        {
            Generator.Generate();
        }
    }
}
