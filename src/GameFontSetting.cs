using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies the font of its data to the Text on this same object.
/// </summary>
public class GameFontSetting : MonoBehaviour
{
    public GameFontSettingData data;

    void Start()
    {
        SetFont();
    }

    public void SetFont()
    {
        var label = this.gameObject.GetComponent<Text>();
        if (label != null && data != null && data.font != null)
        {
            label.font = data.font;
        }
    }
}
