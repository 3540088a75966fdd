/*
 * One row in a log list. It shows a translated title and passes its DocumentData to a shared
 * LogView when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// ログビューコンポーネント
/// </summary>
public class LogViewItem : MonoBehaviour {

    public Text titleLabel;
    public DocumentData docData;

    public Button logButton;
    public LogView logView;


    void Start() {
        // The click subscription is tied to this object's lifetime and is disposed when the object
        // is destroyed.
        logButton.OnClickAsObservable().Subscribe(x=> {
            ShowLog();
        }).AddTo(this.gameObject);
    }

    public void ShowLog() {
        // Shows whatever data was last passed to SetData; before SetData this passes the
        // serialized value.
        this.logView.UpdateView(docData);
    }
    
    /// <summary>
    /// ログデータのセット
    /// </summary>
    /// <param name="dd"></param>
    public void SetData(DocumentData dd) {
        this.docData = dd;
        // The title is translated only here, so it keeps the old language until SetData is called
        // again.
        this.titleLabel.text = EasySelect.EasySelectLangManagerBase.Instance.GetTranslation(docData.titleTextKey);
    }
}
