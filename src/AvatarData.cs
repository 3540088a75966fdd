/*
 * ScriptableObject asset that describes one avatar part: its type, prefab, local position,
 * rotation and scale, plus author text. Clone returns a new runtime instance so that callers can
 * change the values without touching the asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "LLSD/AvatarData", fileName = "AvatarData")]
public class AvatarData : ScriptableObject
{
    /// <summary>アバターのタイプ</summary>
    public AvatarMaker.AVATAR_TYPE avaterType;

    /// <summary>プレファブ素材</summary>
    public GameObject prefab;

    /// <summary>座標</summary>
    public Vector3 pos;
    /// <summary>回転</summary>
    public Vector3 rot;
    /// <summary>拡縮</summary>
    public Vector3 scale;

    public bool rename = true;

    /// <summary>作者データ</summary>
    public string authorData;
    /// <summary>作者データ</summary>
    public string authorURL;


    /// <summary>
    /// Every field except rename is copied, so the copy keeps rename's default of true.
    /// </summary>
    public AvatarData Clone()
    {
        AvatarData ret = CreateInstance("AvatarData") as AvatarData;
        ret.avaterType = avaterType;
        ret.prefab = prefab;
        ret.pos = pos;
        ret.rot = rot;
        ret.scale = scale;
        ret.authorData = authorData;
        ret.authorURL = authorURL;
        return ret;
    }
}
