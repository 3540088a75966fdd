using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class MoveForward : Conditional
{
    public SharedGameObject target = default;
    public SharedFloat speed = default;

    private float currentSpeed = 0.0f;


    public override void OnStart()
    {
        currentSpeed = 0.0f;
    }

    // 実行処理
    public override TaskStatus OnUpdate()
    {
        // The speed ramps up by speed per second and is capped at 1 unit per second. For example, a
        // speed of 2 hits the cap after 0.5 s.
        currentSpeed += speed.Value * Time.deltaTime;
        if(currentSpeed >= 1.0f)
        {
            currentSpeed = 1.0f;
        }
        target.Value.gameObject.transform.Translate(new Vector3(0.0f, 0.0f, currentSpeed * Time.deltaTime), Space.Self);
        // This task never finishes by itself. It keeps moving the target until the tree aborts it.
        return TaskStatus.Running;
    }
}
