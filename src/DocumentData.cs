/*
 * Asset holding localization keys for one document's title and body. DebugText writes their
 * current translations into two serialized fields so the texts can be checked on the asset.
 */
using I2.Loc;
using EasySelect;
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/DocumentData", fileName = "DocumentData")]
public class DocumentData : ScriptableObject
{
    public int documentDataID;
    [TermsPopup("DOC")]
    public string titleTextKey;
    [TermsPopup("DOC")]
    public string infoTextKey;
    public string debugTextTitle;
    public string debugTextInfo;

    public void DebugText()
    {
        debugTextTitle = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(titleTextKey);
        debugTextInfo = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(infoTextKey);
    }
}
