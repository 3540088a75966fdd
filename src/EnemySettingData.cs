using UnityEngine;

/// <summary>
/// Per-enemy movement speeds, lost-target distance and animation clips.
/// </summary>
[CreateAssetMenu(menuName = "LLSD/EnemySettingData", fileName = "EnemySettingData")]
public class EnemySettingData : ScriptableObject
{
    public float TargetLostDistance = 20f;
    public float walkSpeed;
    public float runSpeed;

    public AnimationClip idle;
    public AnimationClip walk;
    public AnimationClip run;
    public AnimationClip angry;        
    

    public AnimationClip look;

    /// <summary>
    /// Builds a field-by-field copy with CreateInstance, so edits to the copy leave the asset
    /// untouched; any new field must be added here too.
    /// </summary>
    public EnemySettingData Clone()
    {
        var tmp = CreateInstance<EnemySettingData>();
        tmp.TargetLostDistance = TargetLostDistance;
        tmp.walkSpeed = walkSpeed;
        tmp.runSpeed = runSpeed;

        tmp.idle = idle;
        tmp.walk = walk;
        tmp.run = run;
        tmp.angry = angry;

        tmp.look = look;

        return tmp;
    }

}
