/*
 * Conditional that fails when the shared target holds no object and succeeds otherwise, so success
 * here means the object exists.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// GameObjectIsNull.cs
/// nullならFailure
/// </summary>
public class GameObjectIsNull : Conditional
{
    public SharedGameObject target = default;

    public override TaskStatus OnUpdate()
    {
        if(target.Value == null)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Success;
    }
}
