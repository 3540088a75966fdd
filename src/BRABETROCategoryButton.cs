/*
 * Works as one tab of a category bar: clicking publishes the button itself through the UniRx
 * MessageBroker. Every button in the scene, this one included, receives that message, shows its
 * own targetView and selected sprite only when the published categoryID equals its own, and hides
 * them otherwise. The subscription is made in Start, so a Send before this Start runs is not seen
 * here.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;

/// <summary>
/// カテゴリ用ボタン機能クラス
/// </summary>
public class BRABETROCategoryButton : MonoBehaviour
{
    public BRABETROCategoryData data;

    public Text titleLabel;
    public Button button;

    public GameObject targetView;

    public Image img;
    public Sprite nomalImg;
    public Sprite selectImg;

    public bool isTarget;
    void Start()
    {
        titleLabel.text = data.categoryTitle;

        // Matching is by categoryID alone, so two buttons sharing an ID both turn selected.
        MessageBroker.Default.Receive<BRABETROCategoryButton>().Subscribe(x => {
            if (x.data.categoryID == data.categoryID)
            {
                targetView.SetActive(true);
                if (selectImg != null)
                {
                    img.sprite = selectImg;
                }
                isTarget = true;
            }
            else
            {
                targetView.SetActive(false);
                if (nomalImg != null)
                {
                    img.sprite = nomalImg;
                }
                isTarget = false;
            }

        }).AddTo(this.gameObject);
        targetView.SetActive(false);

        button.OnClickAsObservable().Subscribe(x => {
            Send();
        }).AddTo(this.gameObject);
    }

    /// <summary>
    /// Publishes this button itself, so BRABETROCategoryTitleLabel reads its title too.
    /// </summary>
    public void Send() {
        MessageBroker.Default.Publish(this);
    }

    public void SetLabel() {
        titleLabel.text = data.categoryTitle;
    }
    public void Rename()
    {
        this.gameObject.name = "Button_" + data.categoryTitle;
    }
}
