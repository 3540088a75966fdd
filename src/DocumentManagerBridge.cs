/*
 * Connects a scene object to the shared document panel. Send loads its DocumentData into
 * DocumentManager and then opens the panel, in that order, because the text must be set before
 * showing. With textSync on, Start also copies the translated title and body into local Text
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using EasySelect;

public class DocumentManagerBridge : MonoBehaviour
{
    public DocumentData data;
    public bool textSync;

    public Text titleText, documentText;
    // Start is called before the first frame update
    void Start()
    {
        if (textSync)
        {
            titleText.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(data.titleTextKey);
            documentText.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(data.infoTextKey);
        }
    }

    public void Send()
    {
        DocumentManager.Instance.UpdateText(data);
        DocumentManager.Instance.Show();
    }
}
