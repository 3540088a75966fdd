/*
 * Singleton that drives the boss fight. Init hides the boss UI and parks the boss, and
 * BossEventStart shows the UI with a full health bar and starts the boss tree while pausing the
 * schedule and fast travel. BossEventEnd or BossClearEnd stop the tree and restore fast travel.
 * The state field records the phase; PlayerDeadEventStart and BossDeadEventStart set it and start
 * their own effects. Each start or end step calls BossResetPos to return the boss to bossInitPos,
 * and calls enemyAttackEvent.Init to refill the player's life.
 */
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using UniRx;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class BossEventManager : SingletonMonoBehaviour<BossEventManager>
{
    public enum EVENT_STATE
    {
        IDLE = 1,
        EVENT,
        PLAYER_DEAD,
        BOSS_DEAD,

        CLEAR = 100,
    }

    public EVENT_STATE state = EVENT_STATE.IDLE;
    public GameObject bossObject;
    public BossBase bossBase;
    public Transform bossInitPos;
    public CanvasGroup bossCanvas;
    public BehaviorTree bt;
    public EnemyAttackAnimEvent enemyAttackEvent;
    public CanvasGroup lifeGazeRoot;
    public Image lifeGazeBoss;
    public Material bossDeadBodyMat;
    public ParticleSystem bossPT;
    public Transform respownPoint;

    public AIActionManager playerDeadEvent;

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public void Init()
    {
        state = EVENT_STATE.IDLE;

        bt.DisableBehavior();
        BossResetPos();
        bossCanvas.alpha = 0;
        lifeGazeBoss.fillAmount = 0;
        enemyAttackEvent.Init();

        // Brings the corpse material back to opaque over 0.1 s, undoing an earlier BossFadeOut.
        bossDeadBodyMat.DOFade(1, 0.1f);
        var autoMain = bossPT.main;
        // The particle loop is turned back on here because StopParticleEffect turns it off.
        autoMain.loop = true;
        // The boss tree's Player variable comes from PlayerStateManager, so that singleton must
        // already exist when Init runs.
        bt.SetVariableValue("Player", SingletonMonoBehaviour<PlayerStateManager>.Instance.player);
    }

    /// <summary>
    /// ボスのフェードアウト
    /// </summary>
    public void BossFadeOut()
    {
        bossDeadBodyMat.DOFade(0, 5.0f);
    }

    /// <summary>
    /// パーティクルの終了処理
    /// </summary>
    public void StopParticleEffect()
    {
        var autoMain = bossPT.main;
        autoMain.loop = false;
    }

    /// <summary>
    /// プレイヤー死亡イベントスタート
    /// </summary>
    public void PlayerDeadEventStart()
    {
        state = EVENT_STATE.PLAYER_DEAD;
        playerDeadEvent.Play();
    }

    /// <summary>
    /// ボスBGMスタート
    /// </summary>
    public void PlayBossBGM()
    {
        MasterAudio.StartPlaylist("BossBGM");
    }

    public void StopBGM()
    {
        // The volume before the fade is saved so that, once the 2 s fade to zero finishes, it is
        // written back before all playlists stop, and the faded-out level is not left behind.
        float tmpVol = PlaylistController.InstanceByName("PlaylistController", true)._playlistVolume;
        Debug.Log(tmpVol);
        PlaylistController.InstanceByName("PlaylistController", true).FadeToVolume(0, 2.0f,
            () => {
                PlaylistController.InstanceByName("PlaylistController", true)._playlistVolume = tmpVol;
                MasterAudio.StopAllPlaylists();
            }
        );
    }

    /// <summary>
    /// ボス死亡イベントスタート
    /// </summary>
    public void BossDeadEventStart()
    {
        state = EVENT_STATE.BOSS_DEAD;
        lifeGazeBoss.DOFillAmount(0, 3.0f);
    }

    public void BossEventStart()
    {
        // Enters the fight: the boss is reset, the canvas fades in over 1 s, the boss gauge is
        // filled and the player's life is refilled before the tree starts.
        state = EVENT_STATE.EVENT;

        BossResetPos();

        bossCanvas.DOFade(1, 1.0f);
        lifeGazeBoss.fillAmount = 1;
        lifeGazeRoot.alpha = 1;

        enemyAttackEvent.Init();
        bt.EnableBehavior();
        // While the fight runs, the schedule is stopped and fast travel is switched off;
        // BossEventEnd and BossClearEnd both switch fast travel back on.
        SingletonMonoBehaviour<ScheduleManager>.Instance.StopSchedule();
        SingletonMonoBehaviour<FastTravelView>.Instance.isEnabled = false;
    }

    /// <summary>
    /// Ends the fight without clearing it. Unlike BossClearEnd, it leaves state unchanged, leaves
    /// bossCanvas visible for BossEventEndComplate to hide, and moves the player to respownPoint.
    /// </summary>
    public void BossEventEnd()
    {
        bt.DisableBehavior();
        BossResetPos();
        lifeGazeBoss.fillAmount = 0;
        lifeGazeRoot.alpha = 0;
        enemyAttackEvent.Init();

        SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position = respownPoint.position;
        SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.eulerAngles = respownPoint.eulerAngles;

        SingletonMonoBehaviour<FastTravelView>.Instance.isEnabled = true;
    }

    public void BossEventEndComplate()
    {
        bossCanvas.alpha = 0;
        BossResetPos();
    }

    /// <summary>
    /// Ends the fight as cleared. Besides the cleanup it shares with BossEventEnd, it deactivates
    /// the boss object and fades the corpse material out over 5 s, and it leaves the player where
    /// they are.
    /// </summary>
    public void BossClearEnd()
    {
        state = EVENT_STATE.CLEAR;
        bt.DisableBehavior();
        BossResetPos();
        lifeGazeBoss.fillAmount = 0;
        lifeGazeRoot.alpha = 0;
        enemyAttackEvent.Init();
        bossObject.SetActive(false);
        BossFadeOut();
        SingletonMonoBehaviour<FastTravelView>.Instance.isEnabled = true;
    }

    public void BossResetPos()
    {
        // The CharacterController is turned off around the teleport because an enabled
        // CharacterController can override a direct transform.position change. It is turned back
        // on once the position and rotation are set.
        bossBase.cc.enabled = false;
        bossBase.Init();
        bossObject.transform.position = bossInitPos.position;
        bossObject.transform.eulerAngles = bossInitPos.eulerAngles;
        bossBase.cc.enabled = true;
    }
}
