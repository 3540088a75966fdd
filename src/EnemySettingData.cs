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
    /// Builds a field-by-field copy with new, so edits to the copy leave the asset untouched; any
    /// new field must be added here too.
    /// </summary>
    public EnemySettingData Clone()
    {
        var tmp = new EnemySettingData
        {
            TargetLostDistance = TargetLostDistance,
            walkSpeed = walkSpeed,
            runSpeed = runSpeed,

            idle = idle,
            walk = walk,
            run = run,
            angry = angry,

            look = look,

        };

        return tmp;
    }

}
