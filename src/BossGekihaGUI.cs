/*
 * Plays a boss-defeat sound at the player and fades in a background and then text, holds them, and
 * fades both out. Awake hides both, so the first ShowGUI starts from invisible.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class BossGekihaGUI : MonoBehaviour
{
    public CanvasGroup bgImg;
    public CanvasGroup text;

    public string seName = "BossWin";

    Sequence sq;
    
    void Awake()
    {
        //0にしとく
        bgImg.alpha = 0;
        text.alpha = 0;
    }

    public void ShowGUI()
    {
        //tweenを開始

        MasterAudio.PlaySound3DAtTransform(seName, SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform);

        // Total run time is 0.5 + 1 + 2 + 1 + 0.5 = 5 s.
        sq = DOTween.Sequence();

        sq.Append(bgImg.DOFade(1, 0.5f));
        sq.Append(text.DOFade(1, 1f));
        sq.AppendInterval(2f);
        sq.Append(text.DOFade(0, 1f));
        sq.Append(bgImg.DOFade(0, 0.5f));
    }
}
