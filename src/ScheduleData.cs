/*
 * Asset describing one schedule slot: a name key, a time of day, a level, optional custom BGM with
 * a separate stream variant, and whether its label is hidden.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/ScheduleData", fileName = "ScheduleData")]
public class ScheduleData : ScriptableObject
{
    public int scheduleID;
    [TermsPopup("LESSON")]
    public string scheduleNameKey;
    public int hour, min;
    public ScheduleManager.SCHEDULE_LEVEL level;
    public bool customBGM;
    public string bgmName;
    public bool useStreamSetting;
    public string bgmNameStream = "";
    public bool isLabelHide;
    [Multiline]
    public string memo;

    
    /// <summary>
    /// Returns a fresh in-memory ScriptableObject with every serialized field copied, so the copy
    /// can be edited without touching the source asset; the strings it shares cannot be changed in
    /// place.
    /// </summary>
    public ScheduleData Clone()
    {
        var data = CreateInstance<ScheduleData>();
        data.scheduleID = scheduleID;
        data.scheduleNameKey = scheduleNameKey;
        data.hour = hour;
        data.min = min;
        data.level = level;
        data.customBGM = customBGM;
        data.useStreamSetting = useStreamSetting;
        data.bgmName = bgmName;
        data.bgmNameStream = bgmNameStream;
        data.isLabelHide = isLabelHide;
        data.memo = memo;
        return data;
    }
}
