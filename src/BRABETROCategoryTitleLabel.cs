/*
 * Shows the title of whichever category button last published itself through MessageBroker, by
 * copying its data.categoryTitle.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OTL設定ビュー用タイトルラベル
/// </summary>
public class BRABETROCategoryTitleLabel : MonoBehaviour
{
    public Text titleLabel;

    void Start()
    {
        MessageBroker.Default.Receive<BRABETROCategoryButton>().Subscribe(x =>
        {
            //対象IDのデータを代入する
            titleLabel.text = x.data.categoryTitle;
        }).AddTo(this.gameObject);
    }
}
