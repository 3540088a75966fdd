/*
 * Keeps a dialogue choice's text in the current language. It looks up its key once at Start and
 * again on every LocalizeTextUpdate message from the MessageBroker.
 */
using I2.Loc;
using UnityEngine;
using EasySelect;
using UniRx;

public class NPCTalkDialogueChoiceTextLocalize : MonoBehaviour {
    public DialogueQuests.DialogueChoice message;
    /// <summary>
    /// Limits the key picker in the inspector to the TALK category of terms.
    /// </summary>
    [TermsPopup("TALK")]
    public string messageKey; //翻訳キー
    public string debugText;

    void Start() {
        // The first call fills the text before any language-change message can arrive.
        UpdateLabel();
        // ターゲットのLabelに翻訳テキストを表示
        MessageBroker.Default
            .Receive<LocalizeTextUpdate>()
            .Subscribe(x => {
                // The subscription is tied to this object, so a destroyed choice stops reacting to
                // language changes.
                UpdateLabel();
            }).AddTo(this.gameObject);
    }

    public void UpdateLabel() {
        message.text = EasySelectLangManagerBase.Instance.GetTranslation(messageKey);
    }

    //エディタ上でテキストを翻訳して確認する
    public void DebugText() {
        // Keeps the translated string in a field so it can be checked in the inspector, and writes
        // it to the choice as well.
        debugText = EasySelectLangManagerBase.Instance.GetTranslation(messageKey);
        message.text = debugText;
    }
}
