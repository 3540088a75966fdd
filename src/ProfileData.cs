/*
 * Asset data for one character profile: translation keys for the name and other details, a
 * portrait, a base animation, avatar settings and credit fields. Clone builds a runtime copy
 * through CreateInstance, with its own cloned avatar settings.
 */
using UnityEngine;
using I2.Loc;

[CreateAssetMenu(menuName = "LLSD/ProfileData", fileName = "ProfileData")]
public class ProfileData : ScriptableObject
{ 
    public int profileID;
    public enum SEX
    {
        MEN,
        WOMEN
    }

    public SEX sex = SEX.WOMEN;

    public Sprite portrait;
    [TermsPopup("PROFILE")]
    public string firstNameKey;
    [TermsPopup("PROFILE")]
    public string LastNameKey;
    [TermsPopup("PROFILE")]
    public string koukando;
    public string birthday;
    [TermsPopup("PROFILE")]
    public string signKey;
    [TermsPopup("PROFILE")]
    public string bloodKey;
    public string bwh;
    [TermsPopup("PROFILE")]
    public string clubKey;
    [TermsPopup("PROFILE")]
    public string presentKey;

    [TermsPopup("PROFILE")]
    public string infoKey;
    public AnimationClip baseAnim;
    public AvatarSettingData avatarSetting;

    public bool isDead = true;
    // -------ここからクレジット----------
    public string author;
    public string authorLink;
    public string cv;
    public string cvLink;
    /// <summary>
    /// Only the fields assigned below carry over; sex, koukando, baseAnim, author and authorLink
    /// keep a new instance's defaults. avatarSetting must be set, because Clone is called on it.
    /// </summary>
    public ProfileData Clone()
    {
        var cloneData = CreateInstance<ProfileData>();
        cloneData.profileID = this.profileID;
        cloneData.portrait = this.portrait;
        cloneData.LastNameKey = this.LastNameKey;
        cloneData.firstNameKey = this.firstNameKey;
        cloneData.birthday = this.birthday;
        cloneData.signKey = this.signKey;
        cloneData.bloodKey = this.bloodKey;
        cloneData.bwh = this.bwh;
        cloneData.clubKey = this.clubKey;
        cloneData.infoKey = this.infoKey;
        cloneData.avatarSetting = this.avatarSetting.Clone();
        cloneData.cv = this.cv;
        cloneData.cvLink = cvLink;
        cloneData.isDead = this.isDead;
        cloneData.presentKey = presentKey;
        return cloneData;
    }
}
