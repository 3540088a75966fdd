/*
 * Shows one mission's localized text, prefixed with a check mark when isComplate is set, and
 * redraws it on each LocalizeTextUpdate message once UpdateText has stored the data.
 */
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

public class MissionLabel : MonoBehaviour
{
    public Text label;
    public bool isComplate;
    private MissionData missionData;

    // Start is called before the first frame update
    void Start()
    {
        //更新
        MessageBroker.Default.Receive<LocalizeTextUpdate>()
            .Where(x => missionData != null)
            .Subscribe(x =>
        {
            UpdateText(missionData);
        }).AddTo(this);

    }

    public void UpdateText(MissionData d)
    {
        missionData = d;
        string txt = EasySelectLangManagerBase.Instance.GetTranslation(missionData.missionTextKey);
        // isComplate is read only here, so a change shows after the next UpdateText call or
        // language update.
        if(isComplate)
        {
            txt = "[✓]" + txt;
        }
        label.text = txt; 
    }
}
