/*
 * Binds a UI Slider to one setting. InitSetting clones the setting data, applies the clone's
 * title, range and default to the slider, then overrides the default with a previously saved value
 * if one exists. Save writes the current slider value under the same key, and ResetValue restores
 * the clone's default.
 */
using UnityEngine;
using UnityEngine.UI;

public class BRABETROSettingSlider : BRABETROCategoryButtonBase
{
    public BRABETROSliderData settingData = default;
    public Text titleLabel = default;
    public Slider slider = default;
    /// <summary>
    /// Working copy made in InitSetting; Init and ResetValue read it, so InitSetting must run
    /// before them.
    /// </summary>
    BRABETROSliderData cloneSettingData = default;

    public override void InitSetting()
    {
        cloneSettingData = settingData.Clone();
        Init();
        UpdateView();
        // The defaults are applied first, so a saved value only overrides them when its key
        // exists.
        if (ES3.KeyExists(GetSaveKey()))
        {
            // Save data exists, load it
            LoadFloat(ES3.Load<float>(GetSaveKey()));
        }
    }

    public override void Init()
    {
        titleLabel.text = cloneSettingData.settingTitle;
        slider.minValue = cloneSettingData.minValue;
        slider.maxValue = cloneSettingData.maxValue;
        slider.value = cloneSettingData.defaultValue;
    }

    public override void Save()
    {
        ES3.Save(GetSaveKey(), slider.value);
    }

    public override void LoadFloat(float loadValue)
    {
        slider.value = loadValue;
    }

    public void UpdateView()
    {
    }

    /// <summary>
    /// Reads settingData, not the clone, so it works before InitSetting has run.
    /// </summary>
    public void SetLabel()
    {
        gameObject.name = "Slider_" + settingData.settingTitle;
        titleLabel.text = settingData.settingTitle;
    }
    /// <summary>
    /// Save and InitSetting share this key, so changing saveKey leaves earlier saved values unread.
    /// </summary>
    public string GetSaveKey() {return SAVE_DATA_PREFIX + settingData.saveKey;}
    public override BRABETROSettingDataBase.CATEGORY GetSaveType() {return settingData.settingCategory;}

    public override float GetValueFloat()
    {
        return slider.value;
    }

    public override void ResetValue()
    {
        slider.value = cloneSettingData.defaultValue;
        UpdateView();
    }
}
