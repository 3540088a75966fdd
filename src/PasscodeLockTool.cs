/*
 * Keypad lock: buttons append characters, and reaching six characters checks the entry against
 * passCodeList. A match fires that code's event and the shared complateEvent. STATE gates the
 * flow: INPUT mirrors the entry on the label, CHECK keeps the SUCCESS or ERROR text, and COMPLATE
 * blocks clearing and rechecking.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


[System.Serializable]
public class PasscodeData
{
    public string code;
    public UnityEngine.Events.UnityEvent certificationEvent;
    
    /// <summary>
    /// Exact, case-sensitive string match against code.
    /// </summary>
    public bool IsCertification(string val)
    {
        
        bool ret = false;
        if (code == val)
        {
            ret = true;
        }

        return ret;
    }
}


public class PasscodeLockTool : MonoBehaviour
{
    public enum STATE
    {
        INPUT,
        CHECK,
        COMPLATE
    }

    public STATE currentState;

    public string inputValue = string.Empty;
    public List<PasscodeData> passCodeList;

    public Text inputLabel;

    public string buttonClickSE;
    public string errorSE;
    public string complateSE;

    public UnityEngine.Events.UnityEvent complateEvent;
    void Start()
    {
     
        currentState = STATE.INPUT;
        inputValue = string.Empty;
        inputLabel.text = string.Empty;

        // Polls inputValue every frame and copies a change to the label only in INPUT, so ERROR
        // stays visible until ClearValue empties the entry and the label is redrawn.
        this.ObserveEveryValueChanged(x => inputValue)
            .Where(x => currentState == STATE.INPUT)
            .Subscribe(x =>
            {
                inputLabel.text = x;   
            })
            .AddTo(gameObject);
    }

    public void ButtonClickSE()
    {
        MasterAudio.PlaySound3DAtTransform(buttonClickSE, transform);
    }

    public void AddValue(string val)
    {
        ButtonClickSE();
        inputValue += val;
        // The check fires only when the length is exactly 6. After an ERROR the entry stays at 6
        // characters, so further keys push it past 6 without another check until ClearValue. A
        // two-character val taking it from 5 to 7 also skips the check.
        if (inputValue.Length == 6)
        {
            CertificationCheck();
        }
    }

    public void ClearValue()
    {
        ButtonClickSE();
        if (currentState != STATE.COMPLATE)
        {
            inputValue = string.Empty;
            currentState = STATE.INPUT;            
        }
    }

    public void CertificationCheck()
    {
        if (currentState == STATE.COMPLATE) return;

        bool complate = false;
        currentState = STATE.CHECK;
        // The first matching entry wins and ends the search.
        for (int i = 0; i < passCodeList.Count; i++)
        {
            var passData = passCodeList[i];
            if (passData.IsCertification(inputValue))
            {
                complate = true;
                passData.certificationEvent.Invoke();
                break;
            }
        }

        if (complate)
        {
            inputLabel.text = "SUCCESS";
            currentState = STATE.COMPLATE;
            complateEvent.Invoke();
            MasterAudio.PlaySound3DAtTransform(complateSE, transform);
        }
        else
        {
            inputLabel.text = "ERROR";
            MasterAudio.PlaySound3DAtTransform(errorSE, transform);
        }
    }
    
    
}
