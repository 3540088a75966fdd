/*
 * Runs dungeon generation at scene start and holds the game in a loading state until it finishes:
 * the player is hidden, the loading view is shown and the loading control map is set. One frame
 * after generation completes, recast graphs are fitted and scanned. Key item selectors across
 * every tile then pick items in shuffled order, and the player, culling and default controls come
 * back before onComplateEvent fires. Retries are counted, and reaching the limit forces a seed
 * from the list. When use is false, generation never starts and default controls are set.
 */
using System.Collections.Generic;
using DunGen;
using UnityEngine;
using UniRx;
using System;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Pathfinding;


public class DungenCreateCheck : MonoBehaviour
{
    /// <summary>
    /// LOAD is set in Start and CREATE only after item selection has finished.
    /// </summary>
    public enum DUNGE_STATE
    {
        NONE,//無生成
        LOAD,//生成中
        CREATE//生成完了
    }
    public bool use = true;
    public RuntimeDungeon runtimeDungeon;
    public DUNGE_STATE dungenState;
    
    public AstarPath pathFinder;
    public AdjacentRoomCulling arculling;

    DungeonGenerator dungeonGenerator = null;

    public LoadingView loading;

    public UnityEvent onComplateEvent;

    public DungenSeedList seedList;

    [SerializeField]
    int retryCount = 0;

    public bool loopCreateMode = false;

    public bool useRetryLimit = true;
    public int retryLimit = 100;

    public Text debugLoadCountText;

    public bool fixSeedMode = false;

    void Awake()
    {
        if (!use)
        {
            runtimeDungeon.GenerateOnStart = false;
            return;
        }
        // Culling stays off during generation and is turned back on in ScanComplate.
        arculling.enabled = false;
    }
    void Start()
    {
        if (!use)
        {
            GameManager.Instance.SetControllMapDefault();
            return;
        }
        GameManager.Instance.SetControllMapLoading();
        if (runtimeDungeon != null)
        {
            dungeonGenerator = runtimeDungeon.Generator;
            // Both handlers are attached before Generate below, so completion and every retry
            // reach this object.
            dungeonGenerator.OnGenerationStatusChanged += OnDungeonGenerationStatusChanged;
            dungeonGenerator.Retrying += OnRetry;
        }

        // Turns off seed randomisation, so the first attempt uses a seed picked at random from
        // seedList.
        if (fixSeedMode)
        {
            dungeonGenerator.ShouldRandomizeSeed = false;
            dungeonGenerator.Seed = seedList.seedList.RandomAt();
        }
        loading.Show();
        dungenState = DUNGE_STATE.LOAD;
        // The player stays inactive until ScanComplate reactivates it.
        PlayerStateManager.Instance.player.SetActive(false);
        runtimeDungeon.Generate();
    }
    public void OnRetry()
    {
        retryCount++;
        // The equality check makes the fallback fire once, at exactly retryLimit (default 100);
        // the handler is then detached, so later retries are no longer counted.
        if (retryCount == retryLimit && useRetryLimit)
        {
            Debug.Log("dungeonGenerator.IsGenerating=" + dungeonGenerator.IsGenerating);
            dungeonGenerator.Retrying -= OnRetry;
            dungeonGenerator.ShouldRandomizeSeed = false;
            dungeonGenerator.Seed = seedList.seedList.RandomAt();
            Debug.Log(dungeonGenerator.Seed + "/" + retryCount);
            Debug.Log(dungeonGenerator.Seed + "のシードを使用します");
            runtimeDungeon.Generator.Generate();
        }
    }

    private void OnDungeonGenerationStatusChanged(DungeonGenerator generator, GenerationStatus status)
    {
        if (status == GenerationStatus.Complete)
        {
            // Scanning waits one frame after Complete, and the subscription is disposed with this
            // GameObject.
            Observable.Return(1).DelayFrame(1).Subscribe(x =>
            {
                Scan(generator);
            }).AddTo(this.gameObject);
        }
    }

    /// <summary>
    /// Snaps every recast graph to the new scene bounds and scans them, skipped for analysis runs.
    /// </summary>
    void Scan(DungeonGenerator generator)
    {
        // ScanComplate runs whether or not the scan happened, so item selection and player
        // activation also happen for analysis runs.
        if (!generator.IsAnalysis)
        {
            foreach (var graph in pathFinder.graphs)
            {
                if (graph is RecastGraph rec)
                {
                    rec.SnapForceBoundsToScene();
                }
            }
            Scan();
        }

        ScanComplate();
    }

    public void Scan()
    {
        AstarPath.active.Scan();
    }

    void ScanComplate()
    {
        List<KeyItemSelectorManager> managerList = new List<KeyItemSelectorManager>();

        // Selectors are collected from every tile, including inactive children.
        foreach (var item in dungeonGenerator.CurrentDungeon.AllTiles)
        {
            foreach (var manager in item.GetComponentsInChildren<KeyItemSelectorManager>(true))
            {
                managerList.Add(manager);
            }
        }
        // Shuffling makes the order of the SelectItem calls differ between runs.
        managerList = managerList.Shuffle();
        for (int i = 0; i < managerList.Count; i++)
        {
            managerList[i].SelectItem();
        }
        GameManager.Instance.SetControllMapDefault();
        PlayerStateManager.Instance.player.SetActive(true);
        dungenState = DUNGE_STATE.CREATE;
        arculling.enabled = true;
        onComplateEvent.Invoke();
    }

    protected virtual void ProgressCallback(Progress astarProgress)
    {
        if (astarProgress.progress >= 0.95f)
        {
            ScanComplate();
        }
    }
    /// <summary>
    /// TestMode allows unlimited retries with random seeds; BuildMode caps retries at 100 and
    /// starts from a listed seed; CreateMode sets loopCreateMode with unlimited random retries.
    /// </summary>
    public void TestMode()
    {
        loopCreateMode = false;
        useRetryLimit = false;
        fixSeedMode = false;
    }
    public void BuildMode()
    {
        loopCreateMode = false;
        useRetryLimit = true;
        retryLimit = 100;
        fixSeedMode = true;
    }
    public void CreateMode()
    {
        loopCreateMode = true;
        useRetryLimit = false;
        fixSeedMode = false;
    }
}
