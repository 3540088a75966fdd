/*
 * A setting asset that adds a minimum and maximum, defaulting to 0 and 100, to the shared setting
 * fields; Clone copies the base fields and the range into a new runtime instance.
 */
using UnityEngine;

/// <summary>
/// スライダー用設定データ
/// スライダー作るやつで使うよ
/// </summary>
[CreateAssetMenu(menuName = "BRABETROSetting/BRABETROSliderData", fileName = "BRABETROSliderData")]
public class BRABETROSliderData : BRABETROSettingDataBase
{
	public float minValue;
	public float maxValue = 100;

	public BRABETROSliderData Clone() {

        var data = CreateInstance<BRABETROSliderData>();
        data.settingCategory = this.settingCategory;
        data.settingID = this.settingID;
        data.saveKey = this.saveKey;
        data.defaultValue = this.defaultValue;
        data.settingTitle = this.settingTitle;

        data.minValue = this.minValue;
        data.maxValue = this.maxValue;

        return data;
    }
}
