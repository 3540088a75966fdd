/*
 * Temporarily replaces a SimpleDoorObject's duration, open pose and open sound with this object's
 * values while disabling a SelectorExecuteObject, then restores both. Start caches the door's own
 * values, so OverRideSetting and ResetSetting rely on Start having run first.
 */
using EasySelect;
using SensorToolkit;
using UniRx;
using UnityEngine;
using UnityEngine.Events;

public class HideLockerSettingOverride : MonoBehaviour
{
    [SerializeField]public SelectorExecuteObject exec;
    [SerializeField]public SimpleDoorObject doorObject;
    
    [SerializeField]public float duration = 0.2f;
    /// <summary>
    /// Holds the door's original duration once Start has copied it; ResetSetting writes it back.
    /// </summary>
    private float tmpduration = 0.2f;
    
    [SerializeField]public string seOpenName;
    [SerializeField]public Vector3 open;
    
    private Vector3 tmpopen;
    private string tmpseOpenName;


    private void Start()
    {
        tmpduration = doorObject.duration;
        tmpopen = doorObject.open;
        tmpseOpenName = doorObject.seOpenName;
    }

    public void OverRideSetting()
    {
        Debug.Log("上書き");
        exec.isEnabled = false;
        doorObject.duration = duration;
        doorObject.open = open;
        doorObject.seOpenName = seOpenName;
    }
    
    public void ResetSetting()
    {
        exec.isEnabled = true;
        doorObject.duration = tmpduration;
        doorObject.open = tmpopen;
        doorObject.seOpenName = tmpseOpenName;
    }
}
