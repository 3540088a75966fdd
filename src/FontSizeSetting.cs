/*
 * Sets the font size of the Text on its own GameObject from a three-level choice, 40, 30 or 20, at
 * Start or whenever Init is called; with no Text component nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// フォントサイズ設定
/// 簡単に共通で設定するやつ
/// </summary>
public class FontSizeSetting : MonoBehaviour
{
    public enum FONTSIZE {TITLE, INFO, MIN}
    public FONTSIZE fontSize = FONTSIZE.INFO;

    public const int FontSizeTitle = 40;
    public const int FontSizeInfo = 30;
    public const int FontSizeMin = 20;

    void Start()
    {
        Init();
    }

    public void Init() {
        var label = this.gameObject.GetComponent<Text>();
        SetFontSize(label);
    }
    /// <summary>
    /// Takes any Text, so another label can be given the same size; null is ignored.
    /// </summary>
    public void SetFontSize(Text label)
    {
        if (label != null)
        {
            if (this.fontSize == FONTSIZE.TITLE)
            {
                label.fontSize = FontSizeTitle;
            }
            else if (this.fontSize == FONTSIZE.INFO)
            {
                label.fontSize = FontSizeInfo;
            }
            else if (this.fontSize == FONTSIZE.MIN)
            {
                label.fontSize = FontSizeMin;
            }
        }
    }
}
