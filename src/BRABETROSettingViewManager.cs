/*
 * Owns the settings panel: it initializes every listed setting button on Awake, shows and hides
 * the panel through its CanvasGroup, and saves all buttons when hidden. It also answers value
 * lookups by category for SaveDataReflect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// OTL設定ビューマネージャー
/// </summary>
public class BRABETROSettingViewManager : MonoBehaviour
{
    public CanvasGroup canvas;
    public BRABETROCategoryButton initShowView;
    public List<BRABETROCategoryButtonBase> buttonList;

    public UnityEvent onSettingViewOpen;
    public UnityEvent onSettingViewClose;

    public GameFontSettingData baseFontSetting;

    void Awake()
    {
        // InitSetting runs here in Awake, so saved values are loaded before Start methods in the
        // scene run.
        buttonList.ForEach(x => {
            x.InitSetting();
        });

        // The parameterless GetComponentsInChildren leaves out inactive objects, so Text under
        // inactive children gets no GameFontSetting here.
        var textArray = this.gameObject.GetComponentsInChildren<Text>();
        for (int i = 0; i < textArray.Length; i++)
        {
            if (!textArray[i].gameObject.GetComponent<GameFontSetting>())
            {
                var font = textArray[i].gameObject.AddComponent<GameFontSetting>();
                if (font != null)
                {
                    font.data = this.baseFontSetting;
                    font.SetFont();
                }
            }
        }
    }

    public void ResetValue() {
        buttonList.ForEach(x => {
            x.ResetValue();
        });
    }

    public void Save() {
        buttonList.ForEach(x => {
            x.Save();
        });
    }

    public void Show() {
        canvas.alpha = 1.0f;
        canvas.blocksRaycasts = true;
        canvas.interactable = true;
        // Publishing the initial tab selects it and sets the title label.
        initShowView.Send();
        this.onSettingViewOpen.Invoke();
    }

    public void Hide() {
        canvas.alpha = 0.0f;
        canvas.blocksRaycasts = false;
        canvas.interactable = false;
        this.onSettingViewClose.Invoke();
        Save();
    }

    public void GetData() {
        this.buttonList = this.gameObject.GetComponentsInChildren<BRABETROCategoryButtonBase>().ToList();
    }

    public int GetValue(BRABETROSettingDataBase.CATEGORY targetCategory) {
        var button = buttonList.Where(x => 
            x.GetSaveType() == targetCategory
        ).FirstOrDefault();

        // With no button of that category the result is 0, which is also a valid setting value, so
        // callers cannot tell the two apart.
        if (button != null)
        {
            return button.GetValue();
        }
        return 0;
    }
    public float GetValueFloat(BRABETROSettingDataBase.CATEGORY targetCategory)
    {
        var button = buttonList.Where(x =>
            x.GetSaveType() == targetCategory
        ).FirstOrDefault();

        if (button != null)
        {
            // BRABETROSettingButton does not override GetValueFloat, so for its categories this
            // returns the base 0.
            return button.GetValueFloat();
        }
        return 0;
    }
}
