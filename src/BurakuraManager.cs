/*
 * Runs a timed trap that spawns a set number of window objects at random spots under a root, then
 * waits until each of them reports destruction before handing control back. CreateBurakura starts
 * an interval stream that calls CreateWindow createValue times. Each window's destroy report
 * raises a shared counter, and the trap ends when that counter reaches createValue. While the trap
 * runs, the game state is TRAP and the cursor is shown; CanselEvent tears everything down early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class BurakuraManager : SingletonMonoBehaviour<BurakuraManager>
{
    public Transform burakuraRoot;
    public GameObject burakuraPrefab;
    public string soundName = "BurakuraSE";
    public float createInterval = 0.2f;
    public float horizonMin = -500;
    public float horizonMax = 500;
    public float verticalMin = -300;
    public float verticalMax = 300;
    /// <summary>
    /// NONE means idle and ready to start, CREATE means windows are still spawning, and WAIT means
    /// spawning has finished while windows remain open.
    /// </summary>
    public enum BURAKURA_STATE
    {
        NONE,
        CREATE,
        WAIT,
    }

    public BURAKURA_STATE state;


    [SerializeField]
    List<BurakuraWindow> burakuraList;
    [SerializeField]
    int deleteValue;

    public int createValue = 10;

    IDisposable createStream;

    private void Start()
    {

    }

    public void CreateBurakura()
    {
        // A call is ignored unless the manager is idle, so a second trigger during a run cannot
        // start a parallel spawn stream.
        if(state != BURAKURA_STATE.NONE)
        {
            return;
        }
        state = BURAKURA_STATE.CREATE;
        deleteValue = 0;
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.TRAP;
        SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
        if (burakuraList != null)
        {
            burakuraList.Clear();
        }
        burakuraList = new List<BurakuraWindow>();
        // With createInterval 0.2 and createValue 10, a window appears every 0.2 s, and the
        // completion callback switches to WAIT about 2 s after the start. AddTo ties the
        // subscription to this object's lifetime.
        createStream = Observable.Interval(TimeSpan.FromSeconds(createInterval)).Take(createValue).Subscribe(x =>
        {
            CreateWindow();
        },
            () =>
            {
                state = BURAKURA_STATE.WAIT;
                Debug.Log("生成完了");
            }).AddTo(gameObject);

    }

    private void CreateWindow()
    {
        Debug.Log("生成");
        GameObject obj = Instantiate(burakuraPrefab);
        obj.transform.parent = burakuraRoot;
        // Scale starts at zero so the DOScale tween below grows the window in over 0.2 s.
        obj.transform.localPosition = obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.zero;
        float x = UnityEngine.Random.Range(horizonMin, horizonMax);
        float y = UnityEngine.Random.Range(verticalMin, verticalMax);
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.transform.DOScale(Vector3.one, 0.2f);
        MasterAudio.PlaySound(soundName);
        BurakuraWindow bw = obj.GetComponent<BurakuraWindow>();
        burakuraList.Add(bw);
        // Take(1) makes each window count once toward deleteValue, even if its onDestroy stream
        // emits again.
        bw.onDestroy.Take(1).Subscribe(window =>
        {
            deleteValue++;
            // The comparison is exact, so the trap ends only on the destruction that brings the
            // count to createValue, e.g. the 10th of 10 windows.
            if(deleteValue == createValue)
            {
                state = BURAKURA_STATE.NONE;
                SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(false);
                SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;
                createStream = null;
                Debug.Log("ブラクラトラップ完了");
            }
        }).AddTo(gameObject);
    }

    /// <summary>
    /// Stops further spawning and closes every window already spawned, then returns to NONE; a
    /// running trap also hands the game back to PLAY.
    /// </summary>
    public void CanselEvent()
    {
        if (state != BURAKURA_STATE.NONE)
        {
            SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;
        }
        if (createStream != null)
        {
            createStream.Dispose();
        }
        createStream = null;
        for (int i = 0; i < burakuraList.Count; i++)
        {
            burakuraList[i].DeleteWindow();
        }
        SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(false);
        state = BURAKURA_STATE.NONE;
    }



}
