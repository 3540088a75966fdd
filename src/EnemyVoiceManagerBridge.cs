/*
 * Parameterless wrappers that let inspector or animation events reach the EnemyVoiceManager
 * singleton with fixed indices.
 */
using UnityEngine;
using UniRx;

public class EnemyVoiceManagerBridge : MonoBehaviour
{
    public void PlaySayoriVoice00()
    {
        EnemyVoiceManager.Instance.PlaySayoriVoice(0);
    }

    public void PlaySayoriVoice01()
    {
        EnemyVoiceManager.Instance.PlaySayoriVoice(1);
    }

    public void PlayYoshikiVoice00()
    {
        EnemyVoiceManager.Instance.PlayYoshikiVoice(0);
    }

    public void PlayYoshikiVoice01()
    {
        EnemyVoiceManager.Instance.PlayYoshikiVoice(1);
    }

    public void HideShow()
    {
        // Defers the call by one frame, so it runs on the next frame rather than during the event
        // that triggered it.
        Observable.Return(0).DelayFrame(1).Subscribe(x =>
        {
            EnemyVoiceManager.Instance.HideShow();
        }).AddTo(this.gameObject);
    }
}
