/*
 * Detects running streaming tools by process name, gated on a saved one-time flag. CheckProcess
 * returns false for any name once the value under saveKey is nonzero. After UpdateEventState, both
 * IsOBSStartUP and IsStreamToolStartUp report false until EventReset writes 0.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class ProcessCheckManager : SingletonMonoBehaviour<ProcessCheckManager>
{

    public string saveKey = "ObsEventPlay";
    
    public bool IsOBSStartUP()
    {
        return CheckProcess("obs64");
    }

    public bool IsStreamToolStartUp()
    {
        bool isStartUp = false;
        
        //配信イベント
        var toolNames = new List<string>();
        toolNames.Add("obs");
        toolNames.Add("obs64");
        toolNames.Add("XSplit_Broadcaster");

        // Stops at the first name with a running process. The names are process names without an
        // extension.
        for (int i = 0; i < toolNames.Count; i++)
        {
            if (CheckProcess(toolNames[i]))
            {
                isStartUp = true;
                break;
            }
        }

        return isStartUp;
    }

    private bool CheckProcess(string targetName)
    {
        //配信イベントを実行済みならチェック終了のチェックはしない
        if (IsPlayEvent()) return false;
        
        Process[] processes = Process.GetProcessesByName(targetName);
        bool state = false;
        // One or more matching processes count as running.
        if (processes.Length >= 1)
        {
            state = true;
        }

        return state;
    }

    public bool IsPlayEvent()
    {
        bool isPlayed = true;
            
        // Played once the key holds 1; EventReset writes 0.
        if (ES3.KeyExists(saveKey) == false || ES3.Load<int>(saveKey) == 0) 
        {
            isPlayed = false;
        }

        return isPlayed;
    }

    public void UpdateEventState()
    {
        ES3.Save<int>(saveKey, 1);
    }

    public void EventReset()
    {
        ES3.Save<int>(saveKey, 0);
    }
}
