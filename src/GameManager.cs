/*
 * Central game-state controller. Changes to state are observed once per frame and dispatched to a
 * handler that sets player control, schedule updates, selection input, time scale and inventory
 * visibility for that state. It keeps player input on exactly one of four Rewired control maps. It
 * picks background music from a forced playlist or from whether any registered enemy is chasing,
 * and it re-shows the cursor if it disappears during a conversation. Other managers switch modes
 * by writing state, as the trap manager does.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using UnityEngine;
using EasySelect;
using UniRx;
using UniRx.Triggers;
using Rewired;
using DialogueQuests;

public class GameManager : SingletonMonoBehaviour<GameManager>
{

    /// <summary>
    /// Applied as Application.targetFrameRate at Start.
    /// </summary>
    public int fps = 60;
    public enum CHASE_STATE
    {
        NOMAL,
        CHASE,
    }
    /// <summary>
    /// The numbers are spaced apart, but the shown code compares states only for equality, so the
    /// values carry no ordering in its logic.
    /// </summary>
    public enum GAME_STATE
    {
        WAIT = 0,//ゲーム初期の待機状態
        PLAY = 10,//プレイ
        TRAP = 20,//トラップ
        EVENT = 50,//イベント中
        DEAD = 100,//死亡
        PAUSE = 1000,//最深層初回クリア前にポーズが可能
        INVENTORY = 1100,
        GAMEOVER = 99999999,
    }

    public GAME_STATE state;

    public CHASE_STATE chaseState;

    /// <summary>
    /// Registered enemies; the list is filled only through AddEnemy, which creates it on first use.
    /// </summary>
    List<EnemyBase> enemys;

    public EasySelectBase esb;
    public EasySelectInventoryGUI inventoryGUI;

    public EasySelectInventoryInputBase inventoryInput;
    public SaveDataReflect saveData;
    public Player _player;
    public GameObject dungenRoot;
    public Camera plyaerCamera;
    public GameObject reticleImg;
    public InventoryView inventoryView;
    public FastTravelView ftView;
    

    /// <summary>
    /// Forced playlist name; while it is empty, BGMChange picks music from chase status.
    /// </summary>
    public string playListName = string.Empty;

    public bool debugMode = false;

    void Start()
    {
        Application.targetFrameRate = fps;
        // Play begins with the glitch renderer feature turned off, whatever the feature's saved
        // state.
        SingletonMonoBehaviour<EffectManager>.Instance.GlitchEnd();
        _player = ReInput.players.GetPlayer(0);

        saveData.MakeSetting();
        SingletonMonoBehaviour<PlayerStateManager>.instance.Init();
        // ObserveEveryValueChanged polls once per frame and also emits the current value on
        // subscription, so UpdatePlayerState and UpdateState each run once at start.
        this.ObserveEveryValueChanged(x => SingletonMonoBehaviour<PlayerStateManager>.Instance.state).Subscribe(x =>
        {
            UpdatePlayerState();

        }).AddTo(this.gameObject);
        this.ObserveEveryValueChanged(x => x.state).Subscribe(x =>
        {
            UpdateState();
        }).AddTo(gameObject);
        // On each frame in EVENT, if the narrative manager is not ready and the cursor is hidden,
        // the cursor is shown again.
        this.UpdateAsObservable().Where(x => state == GAME_STATE.EVENT)
            .Where(x => !NarrativeManager.IsReady())
            .Where(x => !SingletonMonoBehaviour<PlayerStateManager>.Instance.cursorManager.IsShowCursor)
            .Subscribe(x =>
            {
                SingletonMonoBehaviour<PlayerStateManager>.Instance.cursorManager. UpdateCursor(true);
                Debug.Log("会話中にカーソルが消えたので再表示します");
            }).AddTo(gameObject);
    }




    /// <summary>
    /// Each map setter enables one map and disables the other three, fetching player 0 first if
    /// Start has not run yet.
    /// </summary>
    public void SetControllMapLoading()
    {
        if (_player == null)
        {
            _player = ReInput.players.GetPlayer(0);
        }
        _player.controllers.maps.SetMapsEnabled(false, "Default");
        _player.controllers.maps.SetMapsEnabled(true, "Loading");
        _player.controllers.maps.SetMapsEnabled(false, "Event");
        _player.controllers.maps.SetMapsEnabled(false, "Hide");
    }


    public void SetControllMapDefault()
    {
        if (_player == null)
        {
            _player = ReInput.players.GetPlayer(0);
        }
        _player.controllers.maps.SetMapsEnabled(true, "Default");
        _player.controllers.maps.SetMapsEnabled(false, "Loading");
        _player.controllers.maps.SetMapsEnabled(false, "Event");
        _player.controllers.maps.SetMapsEnabled(false, "Hide");
    }

    public void SetControllMapEvent()
    {
        if (_player == null)
        {
            _player = ReInput.players.GetPlayer(0);
        }
        _player.controllers.maps.SetMapsEnabled(false, "Default");
        _player.controllers.maps.SetMapsEnabled(false, "Loading");
        _player.controllers.maps.SetMapsEnabled(true, "Event");
        _player.controllers.maps.SetMapsEnabled(false, "Hide");
    }

    public void SetControllMapHide()
    {
        if (_player == null)
        {
            _player = ReInput.players.GetPlayer(0);
        }
        _player.controllers.maps.SetMapsEnabled(false, "Default");
        _player.controllers.maps.SetMapsEnabled(false, "Loading");
        _player.controllers.maps.SetMapsEnabled(false, "Event");
        _player.controllers.maps.SetMapsEnabled(true, "Hide");
    }

    /// <summary>
    /// Inventory input is enabled only while the player is in NOMAL; UpdateState applies the same
    /// rule on entering PLAY.
    /// </summary>
    public void UpdatePlayerState()
    {
        if (SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.NOMAL)
        {
            inventoryInput.inputEnabled = true;
        }
        else
        {
            inventoryInput.inputEnabled = false;
        }
    }

    void UpdateState()
    {
        var playerState = SingletonMonoBehaviour<PlayerStateManager>.Instance.state;
        // Every transition first hides the inventory and disables its input; only PLAY and
        // INVENTORY turn them back on.
        inventoryGUI.Hide();
        inventoryInput.inputEnabled = false;
        if (state == GAME_STATE.DEAD)
        {
            ChangeDeadState();
        }
        else if (state == GAME_STATE.PAUSE)
        {
            ChangePauseState();
        }
        else if (state == GAME_STATE.PLAY)
        {
            inventoryGUI.Show();
            // Inventory input in PLAY also needs the player to be in the NOMAL state, matching
            // UpdatePlayerState.
            if (playerState == PlayerStateManager.PLAYER_STATE.NOMAL)
            {
                inventoryInput.inputEnabled = true;
            }
            ChangePlayState();
        }
        else if (state == GAME_STATE.EVENT)
        {
            ChangeEventState();
        }
        else if (state == GAME_STATE.TRAP)
        {
            ChangeTrapState();
        }
        else if (state == GAME_STATE.WAIT)
        {
            ChangeWaitState();
        }
        else if (state == GAME_STATE.INVENTORY)
        {
            ChangeInventoryState();
            inventoryGUI.Show();
            inventoryInput.inputEnabled = true;
        }
    }

    public void AddEnemy(EnemyBase enemy)
    {
        if (enemys == null)
        {
            enemys = new List<EnemyBase>();
        }
        enemys.Add(enemy);
    }

    //指定したオブジェクトがこのゲーム中に存在するかどうか
    public  bool HasEnemyObject(GameObject checkTarget)
    {
        // Scans the whole list and returns true if any registered enemy's GameObject is the given
        // object.
        bool result = false;
        for(int i = 0; i < enemys.Count; i++)
        {
            if(enemys[i].gameObject == checkTarget)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Priority order: a playing GameOverBGM is never replaced; next comes a forced playListName
    /// other than HorrorBGM; then Chase if any enemy chases; then HorrorBGM unless the game state
    /// is DEAD. When DEAD with no chase, all playlists stop.
    /// </summary>
    public void BGMChange()
    {
        var currentPlayList = MasterAudio.OnlyPlaylistController.PlaylistName;
        if (currentPlayList == "GameOverBGM")
        {
            return;
        }
        //再生リスト名を強制的に変更するのに使う
        if (playListName != string.Empty && playListName != "HorrorBGM")
        {
            // A forced playlist is restarted only if something else is playing, and chase status
            // is ignored while it is set.
            if (currentPlayList != playListName)
            {
                BGMPlay(playListName);
            }
            //強制停止しない限り変えない
            return;
        }
        

        //仕様上、必ず１体敵がいなければならない！！
        bool hasChase = false;
        for (int i = 0; i < enemys.Count; i++)
        {
            if (enemys[i].isChase)
            {
                hasChase = true;
                break;
            }
        }

        // If one of three enemies has isChase set, Chase starts unless it is already playing, even
        // in DEAD.
        if (hasChase)
        {
            if (currentPlayList != "Chase") {
                MasterAudio.StartPlaylist("Chase");
            }
        }
        else if (state != GAME_STATE.DEAD)
        {
            if (currentPlayList != "HorrorBGM") {
                MasterAudio.StartPlaylist("HorrorBGM");
            }
        }
        else
        {
            MasterAudio.StopAllPlaylists();
        }
    }

    /// <summary>
    /// Records bgmName as the forced playlist, so later BGMChange calls keep it. If that playlist
    /// is already playing, the method returns without recording the name.
    /// </summary>
    public void BGMPlay(string bgmName)
    {
        Debug.Log(MasterAudio.OnlyPlaylistController.PlaylistName);
        Debug.Log(bgmName);
        if(MasterAudio.OnlyPlaylistController.PlaylistName == bgmName)
        {
            return;
        }
        playListName = bgmName;
        MasterAudio.StartPlaylist(playListName);
    }

    //町に戻ってきたときに使用するBGMのDefautを返す
    public void BGMReset()
    {
        playListName = string.Empty;

        // Uses the current schedule's bgmName when the schedule has custom BGM, otherwise
        // HorrorBGM, and an empty schedule name also falls back to HorrorBGM. Because BGMChange
        // treats HorrorBGM as no forced playlist, that fallback lets chase music take over again.
        if(ScheduleManager.Instance != null && ScheduleManager.Instance.HasCustomBGM())
        {
            playListName = ScheduleManager.Instance.GetCurrentSchedule().bgmName;
        }
        else
        {
            playListName = "HorrorBGM";
        }

        if (string.IsNullOrEmpty(playListName))
        {
            playListName = "HorrorBGM";
        }
        BGMChange();
    }

    /// <summary>
    /// Pause and inventory both freeze time, but only pause disables player control.
    /// </summary>
    void ChangePauseState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        ScheduleManager.Instance.onEnabled = false;
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;

        Time.timeScale = 0;
    }

    void ChangeInventoryState()
    {
        ScheduleManager.Instance.onEnabled = false;
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;
        Time.timeScale = 0;
    }

    /// <summary>
    /// PLAY is the only handler that re-enables control, the schedule and selection input, and it
    /// restores Time.timeScale to 1.
    /// </summary>
    void ChangePlayState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlValid();
        ScheduleManager.Instance.onEnabled = true;
        esb.selectInput.inputEnabled = true;

        Time.timeScale = 1;
    }

    void ChangeDeadState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        ScheduleManager.Instance.onEnabled = false;
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;
    }

    void ChangeEventState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        ScheduleManager.Instance.onEnabled = false;
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;
    }

    /// <summary>
    /// Unlike dead and event, trap and wait leave ScheduleManager.onEnabled unchanged. None of
    /// dead, event, trap or wait touch Time.timeScale.
    /// </summary>
    void ChangeTrapState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;
    }

    void ChangeWaitState()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        esb.selectInput.ResetCurrentTarget();
        esb.selectInput.inputEnabled = false;
    }

    //GUI表示
    public void ReticleVisible(bool val)
    {
        // The null check lets scenes without a reticle image call this.
        if(reticleImg != null)
        {
            reticleImg.SetActive(val);
        }
    }
}
