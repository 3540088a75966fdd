/*
 * A gaze icon whose alpha shows or hides it; it never blocks raycasts, and UpdateGaze sets the
 * fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconGazeGUI:MonoBehaviour
{

    public CanvasGroup iconView;
    public Image iconGaze;


    void Start()
    {
        Hide();
    }

    public void Show()
    {
        iconView.alpha = 1;
        iconView.blocksRaycasts = false;
    }

    public void Hide()
    {
        iconView.alpha = 0;
        iconView.blocksRaycasts = false;
    }

    public void UpdateGaze(float val)
    {
        // Image fillAmount works on a 0 to 1 range.
        iconGaze.fillAmount = val;
    }
}
