/*
 * Defines the setting assets: a shared base with ID, category, title, save key and default, and a
 * list-based variant whose entries pair a display name or localization key with the integer that
 * gets saved. It also holds the category enum that BRABETROSettingViewManager looks buttons up by.
 * Clone builds a separate runtime instance, so button state lives outside the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 設定データ
/// 設定ボタンを作るやつで使うよ
/// </summary>
[CreateAssetMenu(menuName = "BRABETROSetting/BRABETROSettingData", fileName = "BRABETROSettingData")]
public class BRABETROSettingData : BRABETROSettingDataBase
{
    public List<BRABETROSettingInfo> infoData;

#pragma warning disable CS0414 // フィールドは割り当てられていますが、その値が使用されることはありません
    [Multiline(5)]
    [SerializeField]
    private string info;
#pragma warning restore CS0414 // フィールドは割り当てられていますが、その値が使用されることはありません

    public BRABETROSettingData Clone() {
        var data = CreateInstance<BRABETROSettingData>();
        data.settingCategory = this.settingCategory;
        data.settingID = this.settingID;
        data.saveKey = this.saveKey;
        data.defaultValue = this.defaultValue;
        data.settingTitle = this.settingTitle;
        // Each entry is cloned into a new list, so changes to the copy's entries leave the asset's
        // list untouched; the info text is not copied.
        data.infoData = new List<BRABETROSettingInfo>();
        for (int i = 0; i < this.infoData.Count; i++) {
            data.infoData.Add(this.infoData[i].Clone());
        }
        return data;
    }
}

public class BRABETROSettingDataBase : ScriptableObject
{
    public int settingID;
    public BRABETROSettingDataBase.CATEGORY settingCategory = CATEGORY.NONE;
    public string settingTitle;
    public string saveKey;
    /// <summary>
    /// For BRABETROSettingButton this is a list index, truncated to int.
    /// </summary>
    public float defaultValue;
    public enum CATEGORY
    {
        /// <summary>
        /// NONE is -1 so the rest number from 0; it is also what the base button's GetSaveType
        /// returns.
        /// </summary>
        NONE = -1,
        MouseXSpeed,
        MouseYSpeed,
        MouseXInvert,
        MouseYInvert,
        Language,
        WindowMode,
        Resolution,
        TextureSetting,
        VSync,
        Shadow,
        PostEffect,
        BGMVolume,
        SEVolume,
        BGMMode,
        HelpMessage,
        MapRot,
    }
}

[System.Serializable]
public class BRABETROSettingInfo
{
    public string settingName;
    [I2.Loc.TermsPopup]
    public string settingNameKey;
    public bool useLocalized;
    /// <summary>
    /// The integer that Save stores and GetValue returns; SaveDataReflect compares it with fixed
    /// numbers.
    /// </summary>
    public int saveKeyValue;

    public BRABETROSettingInfo Clone() {

        var info = new BRABETROSettingInfo();
        info.settingName = this.settingName;
        info.settingNameKey = this.settingNameKey;
        info.useLocalized = this.useLocalized;
        info.saveKeyValue = this.saveKeyValue;

        return info;
    }
}
