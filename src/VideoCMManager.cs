#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Video;
using UniRx;
using UniRx.Triggers;
using System;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// 説明 : AD再生を行う独自スクリプト。
/// </summary>

public class VideoCMManager : MonoBehaviour
{
    public enum ADSTATE
    {
        NONE,
        CONFIRM,
        PLAY,
        COMPLATE
    }

    public ADSTATE state;
    public VideoPlayer videoPlayer;
    public CanvasGroup adWindowView; // AD再生を起動するか選択
    public CanvasGroup adRoot; // AD再生
    public Text countDownText; //カウントダウンを行うオブジェクト

    public UnityEvent showWindow; // 起動するか確認するウィンドウを表示
    public UnityEvent closeWindow; // 起動するか確認するウィンドウを終了
    public UnityEvent adStart; // ADのイベントを実装
    public UnityEvent adComplate;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        state = ADSTATE.NONE;
        CanvasGroupSetup(adRoot, false, false);
        CanvasGroupSetup(adWindowView, false, false);
    }

    void Start()
    {
        this.UpdateAsObservable().Where(x => videoPlayer.isPlaying).Where(x => (state == ADSTATE.PLAY)).Subscribe(x => UpdateText()).AddTo(gameObject);
    }

    // 再生を行いますか？の確認ウィンドウを表示
    public void ShowConfirmWindow()
    {
        if (state != ADSTATE.NONE)
        {
            return;
        }
        Time.timeScale = 1f;
       
        CanvasGroupSetup(adWindowView, true);
        state = ADSTATE.CONFIRM;
        showWindow.Invoke();
    }

    public void RevivalCansel() // 復活キャンセル処理
    {
        Init();
        CloseWindow();
    }

    public void CloseWindow()
    {
        closeWindow.Invoke();
    }

    // 再生開始
    public void PlayAD()
    {
        if (state != ADSTATE.CONFIRM)
        {
            return;
        }
        CanvasGroupSetup(adWindowView, false);
        CanvasGroupSetup(adRoot, true);
        videoPlayer.Play();
        state = ADSTATE.PLAY;
        adStart.Invoke();
    }

    public void UpdateText() // 表示時間の更新
    {
        double remainingSec = System.Math.Floor(videoPlayer.length - videoPlayer.time);

        if (LocalizationManager.CurrentLanguage == "Japanese")
        {
            countDownText.text = "残り時間　" + remainingSec + "秒";
        }
        else
        {
            countDownText.text = "" + remainingSec;
        }

        if (videoPlayer.frame >= (long)(videoPlayer.frameCount - 5))
        {
            Debug.Log("AD完了");
            state = ADSTATE.COMPLATE;
            adRoot.DOFade(0f, 0.5f);
            adRoot.interactable = false;
            adRoot.blocksRaycasts = false;
            videoPlayer.Stop();
            adComplate.Invoke();
        }
    }

    public void CanvasGroupSetup(CanvasGroup target, bool isShow, bool tweenUse = false)
    {
        if (isShow)
        {
            if (tweenUse)
            {
                target.DOFade(1.0f, 0.5f);
            }
            else
            {
                target.alpha = 1.0f;
            }

            target.interactable = true;
            target.blocksRaycasts = true;
        }
        else
        {
            if (tweenUse)
            {
                target.DOFade(0.0f, 0.5f);
            }
            else
            {
                target.alpha = 0.0f;
            }

            target.interactable = false;
            target.blocksRaycasts = false;
        }
    }
}
