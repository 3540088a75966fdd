/*
 * Tracks what the player is doing as a PLAYER_STATE and carries out the transitions: hiding in and
 * leaving a HideObject, short actions, and death reported through PlayerLife messages. Init caches
 * the controller components and baseline speeds once; SetMoveSpeedToZero calls it before zeroing,
 * and ResetMoveSpeed writes the cached values back. Entering a hide area disables input, colliders
 * and the schedule, tweens to the hide point and then sets HIDE; leaving tweens to the exit point
 * and undoes those steps. Several state changes are published on MessageBroker.
 */
using UnityEngine;
using EasySelect;
using System;
using ECM.Controllers;
using UniRx;
using DG.Tweening;

public class PlayerStateManager : SingletonMonoBehaviour<PlayerStateManager>
{
    [Serializable]
    public enum PLAYER_STATE
    {
        //通常操作中
        NOMAL,
        //ハイドエリア潜入中
        HIDE,
        //ハイドエリア移動中
        EXIT_MOVE,
        ENTER_MOVE,
        /// <summary>
        /// Unity saves enum fields as numbers, so changing ACTION = 10 or DEAD = 999, or reordering
        /// the members above (ENTER_MOVE is 3), changes what saved values mean.
        /// </summary>
        ACTION = 10,
        //死亡時
        DEAD = 999,
    }
    //プレイヤーの現在の状態
    public PLAYER_STATE state;
    public GameObject player;
    [SerializeField]
    private BaseFirstPersonController controller;
    public Camera playerCamera;

    public PlayerLife life;

    //入力
    public EasySelectInputBase selector;

    private HideObject currentHideArea;

    public HideStateInput hideInput;

    [SerializeField]
    private float forwardSpeed;
    [SerializeField]
    private float backwardSpeed;
    [SerializeField]
    private float strafeSpeed;

    public BRABETROCursorManager cursorManager;
    public PlayerMapChecker mapChecker;

    private BaseFirstPersonControllerRewired bfpc;
    public PlayerUninstallerWindow lifeWindow;

    private bool isInit;
    private Sequence hideMoveSequence;
    public void Start()
    {
        // Once DEAD is set, the filter drops every later PlayerLife message, so this subscription
        // never leaves DEAD.
        MessageBroker.Default.Receive<PlayerLife>().Where(x => state != PLAYER_STATE.DEAD)
           .Subscribe(x =>
           {
               //死亡状態
               if (x.isDead)
               {
                   state = PLAYER_STATE.DEAD;
               }
           }).AddTo(this);

        // Key presses during ENTER_MOVE or EXIT_MOVE are ignored, so the tweens cannot be cut
        // short from here.
        hideInput.onKeyDownEvent.Where(x => state == PLAYER_STATE.HIDE)
          .Subscribe(x =>
          {
              HideAreaExit();
          }).AddTo(this);
    }

    public void Init()
    {
        // isInit makes this run once; the speeds read from the controller below become the
        // baseline that ResetMoveSpeed restores.
        if (isInit)
            return;

        //ステート初期化
        currentHideArea = null;

        if (controller == null)
        {
            controller = player.gameObject.GetComponent<BaseFirstPersonController>();
        }
        if (bfpc == null)
        {
            bfpc = player.gameObject.GetComponent<BaseFirstPersonControllerRewired>();
        }

        forwardSpeed = controller.forwardSpeed;
        backwardSpeed = controller.backwardSpeed;
        strafeSpeed = controller.strafeSpeed;

        isInit = true;
    }

    public void EnterHideArea(HideObject hideArea)
    {
        if (currentHideArea != null && state == PLAYER_STATE.NOMAL)
            return;

        // Schedule updates stay off for the whole stay; both exit callbacks turn them back on.
        ScheduleManager.Instance.onEnabled = false;
        hideArea.PlaySE();

        //ドアがあれば開く
        if (hideArea.simpleDoor != null)
        {
            hideArea.simpleDoor.OpenClose();
        }
        selector.inputEnabled = false;

        currentHideArea = hideArea;

        //音とかすり抜けるのでコライダー無効
        currentHideArea.colliderObjects.ForEach(x => {
            x.enabled = false;
        });
        //移動停止
        SetMoveSpeedToZero();
        //フォーカス解除
        hideArea.selectorObject.isEnabled = false;

        //ハイドポイントに移動
        //コライダー無効にしてもすり抜け方向によっては重なるので、移動中はステートを変えておく。シーケンスで制御する

        state = PLAYER_STATE.ENTER_MOVE;
        GameManager.Instance.SetControllMapHide();

        // A sequence still playing from an earlier call is killed so that two tweens do not drive
        // the player at once.
        if (hideMoveSequence != null && hideMoveSequence.IsPlaying())
        {
            hideMoveSequence.Kill();
        }
        hideMoveSequence = DOTween.Sequence();
        // SetUpdate(true) runs the sequence on unscaled time, so it completes even while
        // Time.timeScale is 0.
        hideMoveSequence.SetUpdate(true);

        // The move and the camera reset run together, then the body turn follows, so HIDE is
        // reached after twice moveTime: 0.5 seconds each gives 1 second.
        hideMoveSequence.Append(player.transform.DOMove(hideArea.hidePoint.position, currentHideArea.moveTime));

        hideMoveSequence.Join(GameManager.Instance.plyaerCamera.transform.DOLocalRotate(Vector3.zero, currentHideArea.moveTime));

        hideMoveSequence.Append(player.transform.DORotate(hideArea.hidePoint.eulerAngles, currentHideArea.moveTime));

        hideMoveSequence.OnComplete(() => {

            state = PLAYER_STATE.HIDE;
            MessageBroker.Default.Publish(state);
            hideInput.InputEnabled(5);
            Debug.Log("隠れた");
        });
    }

    public void HideAreaExit()
    {
        //隠れてる状態でなければ何もしない
        if (currentHideArea == null && state == PLAYER_STATE.HIDE)
            return;

        // While an enemy holds the door the player cannot leave; HideAreaEnemyOpen then moves the
        // player out and clears this flag.
        if (currentHideArea.isEnemyFound)
        {
            Debug.Log("敵がドアを開けようとしてるので出られません");
            return;
        }

        //エグジットポイントに移動

        state = PLAYER_STATE.EXIT_MOVE;
        currentHideArea.PlaySE();
        if (currentHideArea.simpleDoor != null)
        {
            currentHideArea.simpleDoor.OpenClose();
        }
        // The control map switches back at the start of this exit, whereas HideAreaEnemyOpen
        // switches it when its tween completes.
        GameManager.Instance.SetControllMapDefault();
        player.transform.DOMove(currentHideArea.exitPoint.position, currentHideArea.moveTime).OnComplete(() => {

            hideInput.InputDisable();
            PlayerStateManager.Instance.selector.inputEnabled = true;
            currentHideArea.selectorObject.isEnabled = true;
            currentHideArea.colliderObjects.ForEach(x => {
                x.enabled = true;
            });
            state = PLAYER_STATE.NOMAL;

            currentHideArea.isEnemyFound = false;
            // Cleared last because the earlier lines in this callback still read it.
            currentHideArea = null;

            ResetMoveSpeed();
            MessageBroker.Default.Publish(state);
            ScheduleManager.Instance.onEnabled = true;
        });
    }

    //敵がいるのでロック状態にする
    public void HideAreaEnemyLock()
    {
        // Locks only an occupied hide area in HIDE; during ENTER_MOVE the call has no effect.
        if (currentHideArea != null && state == PLAYER_STATE.HIDE)
        {
            currentHideArea.isEnemyFound = true;
        }
    }

    //敵がドアを開けます
    public void HideAreaEnemyOpen()
    {
        if (currentHideArea != null && state == PLAYER_STATE.HIDE && currentHideArea.isEnemyFound == true)
        {
            // EXIT_MOVE is set at once, so the hide key and a second call to this method are
            // ignored while the tween runs.
            state = PLAYER_STATE.EXIT_MOVE;
            currentHideArea.PlaySE();
            if (currentHideArea.simpleDoor != null)
            {
                currentHideArea.simpleDoor.OpenClose();
            }

            player.transform.DOMove(currentHideArea.exitPoint.position, currentHideArea.moveTime).OnComplete(() => {

                hideInput.InputDisable();
                PlayerStateManager.Instance.selector.inputEnabled = true;
                currentHideArea.selectorObject.isEnabled = true;
                currentHideArea.colliderObjects.ForEach(x => {
                    x.enabled = true;
                });
                state = PLAYER_STATE.NOMAL;

                currentHideArea.isEnemyFound = false;
                currentHideArea = null;

                ResetMoveSpeed();
                ScheduleManager.Instance.onEnabled = true;
                GameManager.Instance.SetControllMapDefault();
            });
        }
    }
    public HideObject GetCurrentHidearea()
    {
        return currentHideArea;
    }
    //待機モーションなどを再生
    public void PlayAction()
    {
        // Actions start only from NOMAL, so hiding, moving between points and DEAD block them;
        // EndAction undoes only ACTION.
        if (state != PLAYER_STATE.NOMAL)
            return;

        selector.inputEnabled = false;
        state = PLAYER_STATE.ACTION;
        MessageBroker.Default.Publish(state);
        //移動停止
        SetMoveSpeedToZero();
    }

    public void EndAction()
    {
        //アクション
        if (state != PLAYER_STATE.ACTION)
            return;

        selector.inputEnabled = true;
        state = PLAYER_STATE.NOMAL;
        MessageBroker.Default.Publish(state);
        ResetMoveSpeed();
    }

    //回転によって向いてる方向が上下左右になってしまう場合
    public void ResetRot()
    {
        // Keeps yaw and zeroes pitch and roll, so (20, 90, 5) becomes (0, 90, 0).
        player.transform.localEulerAngles = new Vector3(0, player.transform.localEulerAngles.y, 0);
    }

    //setで保管してあった値をもどします
    public void ResetMoveSpeed()
    {
        // bfpc is set only by Init, so before Init this does nothing.
        if (bfpc == null)
            return;
        //通常時速度
        if (!bfpc.speedUpMode)
        {
            bfpc.forwardSpeed = forwardSpeed;
            bfpc.backwardSpeed = backwardSpeed;
            bfpc.strafeSpeed = strafeSpeed;
        }
        else
        {
            // Speed-up scales only forward movement: a cached 4 becomes 6, while backward and
            // strafe keep their values.
            bfpc.forwardSpeed = forwardSpeed * 1.5f;
            bfpc.backwardSpeed = backwardSpeed;
            bfpc.strafeSpeed = strafeSpeed;
        }
    }

    //移動出来ない処理などが呼ばれた時に初期化する処理を呼びます
    public void SetMoveSpeedToZero()
    {
        // Init runs first so the baseline is captured before the zeroing below, and so bfpc is set
        // by the time it is used.
        if (!isInit)
            Init();
        bfpc.forwardSpeed = 0;
        bfpc.backwardSpeed = 0;
        bfpc.strafeSpeed = 0;
    }

    //プレイヤーが生存不可になったとき呼ばれるやつ
    public void ControlInvalid()
    {
        SetMoveSpeedToZero();
        var mouseLook = player.gameObject.GetComponent<MouseLookRewired>();
        if(bfpc != null)
        {
            bfpc.isControll = false;
        }
        if(mouseLook != null)
        {
            mouseLook.isControll = false;
        }
    }

    public bool IsRun
    {
        get
        {
            return IsRunMode();
        }
    }

    //走って移動してるかどうか
    private bool IsRunMode()
    {
        bool result = false;
        // Running counts only with a nonzero moveDirection, so holding run while standing still
        // returns false.
        if (controller.run && controller.moveDirection != Vector3.zero)
        {
            result = true;
        }
        return result;
    }

    public bool IsWalk
    {
        get
        {
            // bfpc is null before Init, so reading this earlier throws a NullReferenceException.
            return bfpc.isMove;
        }
    }

    public void ControlValid()
    {
        ResetMoveSpeed();
        var mouseLook = player.gameObject.GetComponent<MouseLookRewired>();
        if (bfpc != null)
        {
            bfpc.isControll = true;
        }
        if (mouseLook != null)
        {
            mouseLook.isControll = true;
        }
    }

    //スタミナ設定
    public void StaminaSetting(bool infiniteMode)
    {
        // Before Init this setter and MoveSpeedSetting do nothing, since bfpc is still null.
        if(bfpc != null)
        {
            bfpc.staminaInfinite = infiniteMode;
        }
    }

    public void StaminaReset()
    {
        if (bfpc != null)
        {
            bfpc.staminaNow = bfpc.staminaMax;
        }
    }

    public void MoveSpeedSetting(bool speedUpMode)
    {
        if (bfpc != null)
        {
            bfpc.speedUpMode = speedUpMode;
            // Speeds are rewritten from the cache at once, whatever the current state; forward 4
            // becomes 6 when speed-up is enabled.
            ResetMoveSpeed();
        }
    }

    public bool IsStaminaRecoverMode()
    {
        if (bfpc != null)
        {
            return bfpc.isStaminaRecoverMode;
        }
        return false;
    }

    //カーソルの表示非表示。マウスロックモードにして消す
    public void CursorVisible(bool isShow)
    {
        var mouseLook = player.gameObject.GetComponent<MouseLookRewired>();
        if(mouseLook != null)
        {
            // Hiding the cursor locks it; showing it unlocks it.
            mouseLook.lockCursor = !isShow;
        }
        cursorManager.UpdateCursor(isShow);
    }
}
