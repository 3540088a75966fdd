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
    /// sex, koukando, baseAnim, author and authorLink are not copied, and avatarSetting must be
    /// non-null.
    /// </summary>
    public ProfileData Clone()
    {
        var cloneData = new ProfileData
        {
            profileID = this.profileID,
            portrait = this.portrait,
            LastNameKey = this.LastNameKey,
            firstNameKey = this.firstNameKey,
            birthday = this.birthday,
            signKey = this.signKey,
            bloodKey = this.bloodKey,
            bwh = this.bwh,
            clubKey = this.clubKey,
            infoKey = this.infoKey,
            avatarSetting = this.avatarSetting.Clone(),
            cv = this.cv,
            cvLink = cvLink,
            isDead = this.isDead,
            presentKey = presentKey
        };
        return cloneData;
    }
}
