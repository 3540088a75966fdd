/*
 * A scene singleton that paints every listed UI Image one colour. A reset repaints them with the
 * stored default colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テーマカラー変更用スクリプト
/// </summary>
public class ThemeColorManager : SingletonMonoBehaviour<ThemeColorManager> {
    public Color defaultColor;
    public List<Image> imgs;

    public void ChangeThemeColor(Color c) {
        for (int i = 0; i < imgs.Count; i++) {
            // Only the Images in the list are changed; Images added to the UI later keep their own
            // colour.
            imgs[i].color = c;
        }
    }

    public void ResetThemeColor() {
        // Resetting is just a repaint with the default, so it costs the same as any other colour
        // change.
        ChangeThemeColor(defaultColor);
    }
}
