/*
 * Asset data for a sequence of messages, each a translation key with an optional clip and a
 * skippable flag, plus a read position. Clone gives a runtime copy with fresh entries, so changes
 * to the copy leave the asset unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;


[System.Serializable]
public class MessageData
{
    [TermsPopup("")]
    public string messageKey;
    public AudioClip clip;
    public bool skippable = true;
    public string debugText;

    /// <summary>
    /// Copies key, clip and skippable; debugText is not copied.
    /// </summary>
    public MessageData Clone()
    {
        return new MessageData

        {
            messageKey = this.messageKey,
            clip = this.clip,
            skippable = this.skippable
        };

    }

    public void DebugText()
    {
        debugText = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation(messageKey);
    }
}

[CreateAssetMenu(menuName = "LLSD/MessageViewData", fileName = "MessageViewData")]
public class MessageViewData : ScriptableObject
{
    /// <summary>
    /// メッセージリスト初期化用仕様
    /// </summary>
    public List<MessageData> messageList;
    /// <summary>
    /// 現在の位置（※アプリケーションモードで動かす時はこれ呼び出して処理してね)
    /// </summary>
    public int currentPoint;
    public string info;


    /// <summary>
    /// The clone is created with ScriptableObject.CreateInstance; currentPoint starts at 0 and info
    /// is not copied.
    /// </summary>
    public MessageViewData Clone()
    {
        var cloneData = CreateInstance<MessageViewData>();
        cloneData.messageList = new List<MessageData>();
        // messageList must not be null here; an empty list yields a clone with an empty list.
        for(int i = 0; i < this.messageList.Count; i++)
        {
            cloneData.messageList.Add(messageList[i].Clone());
        }
        cloneData.currentPoint = 0;


        return cloneData;
    }
}
