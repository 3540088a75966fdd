/*
 * Asset data for an enemy's spoken lines: each entry pairs an audio clip with a subtitle key, and
 * the asset also carries blend shape data.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

[System.Serializable]
public class EnemyVoiceClipData
{
    /// <summary>
    /// 読み上げるオーディオクリップ
    /// </summary>
    public AudioClip clip;
    /// <summary>
    /// セリフテロップのキー
    /// </summary>
    [TermsPopup("VOICE_TELOP")]
    public string textKey;

    public string debugText;
    /// <summary>
    /// Fills debugText with the current translation of textKey through the language manager
    /// singleton.
    /// </summary>
    public void DebugText()
    {
        debugText = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation(textKey);
    }

}
[CreateAssetMenu(menuName = "LLSD/EnemyVoiceData", fileName = "EnemyVoiceData")]
public class EnemyVoiceData : ScriptableObject
{

    public string info;
    /// <summary>
    /// セリフリスト
    /// </summary>
    public List<EnemyVoiceClipData> voiceData;

    public BlendShapeDataList shapeData;
}
