/*
 * Keeps a formatted elapsed-time string for a stopwatch that StartTimer creates on first use, then
 * resets and starts; while it runs, a per-frame subscription refreshes the string, and StopTimer
 * freezes it at its last value.
 */
using System;
using System.Diagnostics;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class GameTimer : SingletonMonoBehaviour<GameTimer>
{
    public string time;
    public Stopwatch sw;
    protected override void Awake()
    {
        //重複チェック　重複ならこのインスタンスを廃棄
        if (!CheckInstance())
        {
            Destroy(this.gameObject);
            return;
        }
        //このインスタンスを破棄しない
        DontDestroyOnLoad(this);
    }
    private void Init()
    {
        sw = new Stopwatch();
        // Runs once, because StartTimer calls Init only while sw is null; AddTo(this) ends the
        // subscription together with this component.
        this.UpdateAsObservable().Where(x => sw.IsRunning)
            .Subscribe(x => 
            {
                time = sw.Elapsed.ToString(@"hh\:mm\:ss");
            }).AddTo(this);
    }

    public void StartTimer()
    {
        if (sw == null)
        {
            Init();
        }
        sw.Reset();
        sw.Start();
    }

    public void StopTimer()
    {
        if (sw != null)
        {
            sw.Stop();
        }
    }
}
