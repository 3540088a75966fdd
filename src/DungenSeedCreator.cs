/*
 * Hooks the dungeon generator in Awake to log the chosen seed in a post-process step that runs
 * before the built-in ones, and counts retries in retryCnt. It never starts generation itself.
 */
using DunGen;
using UnityEngine;

public class DungenSeedCreator : MonoBehaviour
{
    public RuntimeDungeon runtimeDungeon;
    public bool autoReload = true;
    DungeonGenerator dungeonGenerator = null;
    public DungenSeedList seedList;
    public int retryCnt = 0;
    void Awake()
    {
        if (runtimeDungeon != null)
        {
            dungeonGenerator = runtimeDungeon.Generator;
            dungeonGenerator.RegisterPostProcessStep(OnPostProcess, 0, PostProcessPhase.BeforeBuiltIn);
            dungeonGenerator.Retrying += OnRetry;
            Debug.Log(dungeonGenerator.Status);
        }
    }

    public void OnRetry()
    {
        retryCnt++;
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    void OnPostProcess(DungeonGenerator generator)
    {
        Debug.Log("シード:" + generator.ChosenSeed);
    }

}
