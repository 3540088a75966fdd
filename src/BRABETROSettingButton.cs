/*
 * Drives one multi-choice setting: each click steps through the entries of a runtime copy of its
 * BRABETROSettingData, wrapping to the first, and shows the chosen entry's label. The stored value
 * is the entry's saveKeyValue, not its position, and Load maps a saved value back to a position.
 * InitSetting must run first, as it makes the copy that every other method reads, and
 * BRABETROSettingViewManager calls it from Awake.
 */
using EasySelect;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 設定ボタン
/// </summary>
public class BRABETROSettingButton : BRABETROCategoryButtonBase
{
    public BRABETROSettingData settingData;

    public Text titleLabel;
    public Button button;
    public Text buttonLabel;

    /// <summary>
    /// Index into cloneSettingData.infoData; UpdateView indexes the list with it, so it must stay
    /// within 0..Count-1.
    /// </summary>
    private int currentPoint;
    private BRABETROSettingData cloneSettingData;

    [SerializeField]
    private BRABETROSettingInfo currentData;

    public UnityEvent onValueChangeEvent;

    public override void InitSetting() {
        // 設定生成
        cloneSettingData = this.settingData.Clone();
        // 値初期化
        Init();
        UpdateView();

        button.OnClickAsObservable().Subscribe(x => {
            Next(); //次の値へ進む
        }).AddTo(this.gameObject);

        //家計翻訳用
        MessageBroker.Default
            .Receive<LocalizeTextUpdate>()
            .Where(x => currentData.useLocalized)
            .Subscribe(x =>
            {
                // Re-translates on each LocalizeTextUpdate, which SaveDataReflect.MakeSetting
                // publishes after changing the language; the Where filter reads currentData when
                // the message arrives.
                buttonLabel.text = EasySelect.EasySelectLangManagerBase.Instance.
                    GetTranslation(currentData.settingNameKey);
            }).AddTo(this.gameObject);

        //データロード
        if (ES3.KeyExists(this.GetSaveKey()))
        {
            // A saved value loads after the default, so with no key the default index stands.
            Load(ES3.Load<int>(this.GetSaveKey()));
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Init()
    {
        // defaultValue is a float truncated to an index, e.g. 2.0 selects the third entry.
        currentPoint = (int)cloneSettingData.defaultValue;
        UpdateView();
    }

    /// <summary>
    /// 値リセット
    /// </summary>
    public override void ResetValue()
    {
        // For Language the reset ignores defaultValue: index 1 when the system language is
        // Japanese, else index 0.
        if (cloneSettingData.settingCategory == BRABETROSettingDataBase.CATEGORY.Language)
        {
            //システム言語が日本語だった場合は日本語を代入する
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                currentPoint = 1;
            }
            else
            {
                currentPoint = 0; //英語
            }
        }
        else
        {
            currentPoint = (int)cloneSettingData.defaultValue;
        }

        UpdateView();
    }
    /// <summary>
    /// セーブ
    /// </summary>
    public override void Save()
    {
        // Saves the shown entry's saveKeyValue, so since Load matches by value, entries can be
        // reordered without changing what a saved value means.
        ES3.Save<int>(this.GetSaveKey(), currentData.saveKeyValue);
    }

    /// <summary>
    /// ロード
    /// </summary>
    /// <param name="loadValue"></param>
    public override void Load(int loadValue)
    {
        // Selects the first entry whose saveKeyValue equals loadValue; with none, the index stays.
        for (int i = 0; i < cloneSettingData.infoData.Count; i++)
        {
            if (cloneSettingData.infoData[i].saveKeyValue == loadValue) {
                currentPoint = i;
                UpdateView();
                break;
            }
        }
    }

    /// <summary>
    /// 次
    /// </summary>
    public void Next() {
        // With three entries the index runs 0, 1, 2, then wraps from 3 back to 0.
        this.currentPoint += 1;
        if (this.currentPoint < this.cloneSettingData.infoData.Count)
        {
            UpdateView();
        }
        else
        {
            this.currentPoint = 0;
            UpdateView();
        }
    }

    /// <summary>
    /// ビュー更新
    /// </summary>
    public void UpdateView() {
        titleLabel.text = cloneSettingData.settingTitle;
        // Works on a copy of the entry; onValueChangeEvent fires on every call, including from
        // Init, Load and ResetValue.
        currentData = cloneSettingData.infoData[this.currentPoint].Clone();
        if (!currentData.useLocalized)
        {
            buttonLabel.text = currentData.settingName;
        }
        else {
            buttonLabel.text = EasySelect.EasySelectLangManagerBase.Instance.
                GetTranslation(currentData.settingNameKey);
        }
        this.onValueChangeEvent.Invoke();
    }

    /// <summary>
    /// ラベル設定
    /// </summary>
    public void SetLabel() {
        this.gameObject.name = "Button_" + settingData.settingTitle;
        titleLabel.text = settingData.settingTitle;
    }

    /// <summary>
    /// 保存用キー取得
    /// </summary>
    /// <returns></returns>
    public string GetSaveKey() {
        // For example, saveKey "Shadow" gives "BRABETRO_SETTING_Shadow". Reads the asset, not the
        // clone.
        return SAVE_DATA_PREFIX + this.settingData.saveKey;
    }


    public override BRABETROSettingDataBase.CATEGORY GetSaveType()
    {
        return this.settingData.settingCategory;
    }

    public override int GetValue() {
        return this.currentData.saveKeyValue;
    }
}
