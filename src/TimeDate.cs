/*
 * Serializable game-clock value with day, hour, minute, fractional seconds and checkHour, which
 * SimulatorTimeManager wraps at 48. Clone copies all five fields into a new instance.
 */
using UnityEngine;

[System.Serializable]
public class TimeDate
{
    public int day;
    public int hour;
    public int min;
    public float sec;
    public int checkHour;


    public TimeDate Clone()
    {
        TimeDate ret = new TimeDate();

        ret.day = day;
        ret.hour = hour;
        ret.min = min;
        ret.sec = sec;
        ret.checkHour = checkHour;
        return ret;
    }
}
