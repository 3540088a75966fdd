/*
 * Conditional that succeeds when EnemyVersionManager's current version is at or above
 * checkVersion, and fails otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class MakinaVersionCheck : Conditional
{
    public EnemyVersionManager.VERSION checkVersion;

    public override void OnStart()
    {
    }

    // 実行処理
    public override TaskStatus OnUpdate()
    {
        // The versions are compared as integers, so the order of the enum's values decides which
        // versions pass.
        if((int)SingletonMonoBehaviour<EnemyVersionManager>.Instance.CurrentVersion() >= (int)checkVersion)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
