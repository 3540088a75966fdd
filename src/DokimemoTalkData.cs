/*
 * One line of a talk sequence: localization keys for speaker and text, an optional voice clip,
 * whether to fade in the character image, and the typing speed.
 */
using UnityEngine;
using I2.Loc;

[System.Serializable]
public class DokimemoTalkData
{
    [TermsPopup("")]
    public string name;
    [TermsPopup("")]
    public string text;
    public AudioClip voice;
    public bool showMakinaImage;
    public float telopSpeed = 0.1f;
}
