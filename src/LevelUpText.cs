/*
 * PlayText tweens a counter from 1 up to updateNumber over dulation seconds, showing it with group
 * separators. It then replaces the label with the final text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelUpText : MonoBehaviour
{
    public Text label;
    public float dulation = 3.0f;

    public int updateNumber = 99;

    // Use this for initialization
    void Start()
    {
    }

    public void PlayText() {
        int nowNumber = 1;
        DOTween.To(() => nowNumber, n => nowNumber = n, updateNumber, dulation).OnUpdate(() => {
            label.text = "LV." + nowNumber.ToString("#,0") + "\nMAKINA";
        }).OnComplete(() => {
            label.text = "LV." + updateNumber.ToString() + "\nHITMAN";
        });
    }
}
