using UnityEngine;

/// <summary>
/// ボタン系クラスの継承元
/// 共通処理系
/// </summary>
public class BRABETROCategoryButtonBase : MonoBehaviour
{
    //セーブデータプレフィックス
    public const string SAVE_DATA_PREFIX = "BRABETRO_SETTING_";

    /// <summary>
    /// 設定初期化
    /// 処理の統一化だけ
    /// </summary>
    public virtual void InitSetting() { }
    /// <summary>
    /// 値リセット
    /// </summary>
    public virtual void ResetValue() { }
    /// <summary>
    /// セーブ
    /// </summary>
    public virtual void Save() { }
    /// <summary>
    /// ロード
    /// </summary>
    /// <param name="loadValue"></param>
    public virtual void Load(int loadValue) { }
    /// <summary>
    /// ロード
    /// float
    /// </summary>
    /// <param name="loadValue"></param>
    public virtual void LoadFloat(float loadValue) { }

    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Init() { }

    /// <summary>
    /// 設定種類取得
    /// </summary>
    /// <returns></returns>
    public virtual BRABETROSettingDataBase.CATEGORY GetSaveType() { return BRABETROSettingDataBase.CATEGORY.NONE; }

    /// <summary>
    /// 現在値取得
    /// </summary>
    /// <returns></returns>
    public virtual int GetValue() { return 0; }
    /// <summary>
    /// 現在値取得
    /// float
    /// </summary>
    /// <returns></returns>
    public virtual float GetValueFloat() { return 0; }
}
