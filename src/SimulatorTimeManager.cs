/*
 * Runs a game clock held in a TimeDate. While stopTime is off, a frame counter grows each frame.
 * Every intervalSec frames, UpdateTime adds game seconds and carries any overflow into minutes,
 * hours, days and checkHour. When seconds roll over a minute, it publishes the TimeDate on
 * MessageBroker and refreshes the "HH:mm" string. The other methods compare or build times from
 * hours and minutes.
 */
using UnityEngine;
using UniRx;
using System;

/// <summary>
/// ゲーム内時間経過用のコンポーネント
/// </summary>
public class SimulatorTimeManager : SingletonMonoBehaviour<SimulatorTimeManager>
{

    /// <summary>時刻のデータ</summary>
    public TimeDate timeData;
    /// <summary>時刻が動く速度秒</summary>
    public float timeSpeed = 50f;
    /// <summary>読み取り間隔</summary>
    public float intervalSec = 10f;
    /// <summary>時刻の経過間隔の秒数</summary>
    private float intervalSecCount = 0;


    /// <summary>時刻が動いていない状態かどうか</summary>
    public bool stopTime = false;

    /// <summary>一定の時間がたったらフィールドを取り直すように通知する</summary>
    private string _timeStr = "";

    /// <summary>一日になった知らせを行うトリガー</summary>
    public Subject<bool> oncePerDayEvent = new Subject<bool>();

    /// <summary>
    /// Percentage of the day, from 0 to 100, updated only when seconds carry into minutes.
    /// </summary>
    [Range(0, 100)]
    public float timeValue = 0;

    /// <summary>時刻情報送信</summary>
    bool updateSend = false;

    // Use this for initialization
    void Start()
    {
        Observable.EveryUpdate()
            .Where(x => !stopTime)
            .Subscribe(x => {
                // Every intervalSec frames UpdateTime runs once with the game seconds of those frames.
                intervalSecCount += 1;
                if(intervalSecCount >= intervalSec)
                {
                    // intervalSec counts frames, and only the current frame's deltaTime is used;
                    // for example, timeSpeed 50, deltaTime 0.02 and 10 frames give 50 × 0.02 × 10
                    // = 10 game seconds.
                    UpdateTime(ref timeData, timeSpeed * Time.deltaTime * intervalSecCount);

                    intervalSecCount = 0;
                }
            }).AddTo(gameObject);
    }

    /// <summary>
    /// 指定された時間を超えているかどうか
    /// </summary>
    /// <param name="hour">時間</param>
    /// <param name="min">分数</param>
    public bool HasOverTime(int hour, int min)
    {
        bool ret = false;
        // Compares seconds-of-day, ignoring seconds and day, and an equal time counts as over; for
        // example, target 7:30 is 27000 and now 8:00 is 28800, so the result is true.
        float target = (hour * 60f * 60f) + (min * 60f);

        float now = (timeData.hour * 60f * 60f) + (timeData.min * 60f);
        if(target <= now)
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// Same comparison, with seconds included on both sides.
    /// </summary>
    public bool HasOverTime(int hour, int min,float sec)
    {
        bool ret = false;
        float target = (hour * 60f * 60f) + (min * 60f) + sec;

        float now = (timeData.hour * 60f * 60f) + (timeData.min * 60f) + timeData.sec;
        if (target <= now)
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// /// 指定された時間を超えているかどうか
    /// </summary>
    /// <param name="hour">時間</param>
    /// <param name="min">分数</param>
    public bool HasUnderTime(int hour, int min)
    {
        bool ret = false;
        float target = (hour * 60f * 60f) + (min * 60f);

        int resultHour = timeData.hour;

        // For an hour above 24 the comparison uses checkHour, which runs to 48; for example, hour
        // 25 gives 90000, and checkHour 26 at minute 0 gives 93600, so 90000 < 93600 is true. Hour
        // exactly 24 still uses hour.
        if(hour > 24)
        {
            resultHour = timeData.checkHour;
        }

        float now = (resultHour * 60f * 60f) + (timeData.min * 60f);
        if (target < now)
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// 値加算して新しい時間を差し出すメソッド
    /// </summary>
    public TimeDate CreateTime(int addMin, int startHour, int startMin)
    {
        // The hour is not wrapped; for example, 23:50 plus 20 minutes gives 87000 seconds, so hour
        // is 24 and minute is 1450 % 60 = 10.
        float total = (startHour * 60f * 60f) + (startMin * 60f) + (addMin * 60f);

        TimeDate backdata = new TimeDate();
        backdata.hour = Mathf.FloorToInt(total / 60f / 60f);
        backdata.min = Mathf.FloorToInt((total / 60f) % 60);
        return backdata;
    }

    public TimeDate CreateTime(int addMin)
    {
        float total = (timeData.hour * 60f * 60f) + (timeData.min * 60f) + (addMin * 60f);

        TimeDate backdata = new TimeDate();
        backdata.hour = Mathf.FloorToInt(total / 60f / 60f);
        backdata.min = Mathf.FloorToInt((total / 60f) % 60);
        return backdata;
    }

    /// <summary>
    /// タイマー更新メソッド
    /// </summary>
    public void UpdateTime(ref TimeDate targetTime, float addSec = 0f)
    {
        // An addSec of 0 means the call adds one frame's worth at timeSpeed.
        if (addSec == 0f)
        {
            targetTime.sec += timeSpeed * Time.deltaTime;
        }
        else
        {
            targetTime.sec += addSec;
        }


        if (targetTime.sec >= 60)
        {
            // Seconds are reduced modulo 60 further down, so this carry uses the full value.
            targetTime.min = targetTime.min + Mathf.FloorToInt(targetTime.sec / 60f);

            // Uses timeData's hour and minute as they stand before the carries below; for example,
            // 12:00 gives 43200 / 86400 × 100 = 50.
            timeValue = ((timeData.hour * 60f * 60f) + (timeData.min * 60f)) / 86400f * 100f;


            updateSend = true;
        }
        else
        {
            updateSend = false;
        }

        if (targetTime.min >= 60)
        {
            targetTime.hour = targetTime.hour + Mathf.FloorToInt(targetTime.min / 60f);

            // checkHour gets the same carry as hour.
            targetTime.checkHour = targetTime.checkHour + Mathf.FloorToInt(targetTime.min / 60f);
        }

        if (targetTime.hour >= 24)
        {
            // The event fires once per call that reaches hour 24, however many days are added.
            targetTime.day = targetTime.day + Mathf.FloorToInt(targetTime.hour / 24f);
            //一日待っとく処理
            oncePerDayEvent.OnNext(true);
        }

        // Wrapping happens only after all carries, so each carry reads the unwrapped value.
        if(targetTime.sec >= 60)
        {
            targetTime.sec = targetTime.sec % 60;
        }

        if (targetTime.min >= 60)
        {
            targetTime.min = targetTime.min % 60;
        }

        if (targetTime.hour >= 24)
        {
            targetTime.hour = targetTime.hour % 24;
        }
        // checkHour wraps at 48, which lets it count past midnight into a second day.
        if(targetTime.checkHour >= 48)
        {
            targetTime.checkHour = targetTime.checkHour %48;
        }

        if (updateSend)
        {
            // For example, hour 7 and minute 5 give "07:05".
            _timeStr = string.Format("{0}:{1}", targetTime.hour.ToString("00"), targetTime.min.ToString("00"));

            MessageBroker.Default.Publish(targetTime);
        }
    }

    public DateTime ConvertDateTime(int hour,int min)
    {
        // Builds a DateTime on a fixed calendar day, so only the time of day matters;
        // DateTime.Parse reads the string using the current culture.
        return DateTime.Parse(string.Format("2019/04/01 {0}:{1}:00", hour, min));
    }

    public string timeString
    {
        get
        {
            // Stays empty until the first minute rollover.
            return _timeStr;
        }
    }
}
