/*
 * Shows the application version, prefixed with "VERSION ", in a UI Text when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バージョン表示用スクリプト
/// </summary>
public class VersionText : MonoBehaviour {
    //バージョンテキスト
    public Text versionText;

    void Start() {
        UpdateText();
    }

    public void UpdateText() {
        // Application.version comes from the project's player settings, so a build shows that
        // value.
        versionText.text = "VERSION " + Application.version;
    }
}
