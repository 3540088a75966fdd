/*
 * Pairs an avatar part type with the parent transform that its instances go under; ClaerChild
 * destroys every child of that parent.
 */
using UnityEngine;

[System.Serializable]
public class AvatarPartsSettingData
{
    /// <summary>締め用の区分</summary>
    public AvatarMaker.AVATAR_TYPE avatarType;
    /// <summary>同意アバター類の親御</summary>
    public Transform avatarParent;

    /// <summary>
    /// 子供たちを介錯する
    /// </summary>
    public void ClaerChild()
    {
        foreach(Transform n in avatarParent)
        {
            // Destroy is deferred to the end of the frame, so iterating the transform while
            // destroying is fine.
            GameObject.Destroy(n.gameObject);
        }
    }
}
