/*
 * Asset for one selectable avatar part: its AvatarData, id, display name, enabled flag and a local
 * position, Euler rotation and scale offset that AvatarCustomManager writes from an edited
 * transform.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AvatarCustomData", menuName = "LLSD/AvatarData")]
public class AvatarCustomData : ScriptableObject
{
    public AvatarData avatarData;
    public int customID;
    public string customName;
    public bool isEnabled = true;
    public Vector3 customPostion;
    public Vector3 customRotation;
    public Vector3 customScale;

    /// <summary>
    /// Builds a new in-memory instance with every field copied, leaving this asset itself
    /// unchanged.
    /// </summary>
    public AvatarCustomData Clone()
    {
        AvatarCustomData data = CreateInstance<AvatarCustomData>();
        data.avatarData = avatarData;
        data.customID = customID;
        data.customName = customName;
        data.customPostion = customPostion;
        data.customRotation = customRotation;
        data.customScale = customScale;
        data.isEnabled = isEnabled;
        return data;
    }

}
