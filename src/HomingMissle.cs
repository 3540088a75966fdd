/*
 * Homing projectile that, on each AddForce call, solves d = vt + at²/2 for the acceleration that
 * reaches the target in the remaining period, clamped to maxAcceleration when limitAcceleration is
 * set. Each call shortens the period by the frame time, and once it falls below homingTime the
 * missile aims at a fixed copy of the target's position instead of the moving target.
 */
using UnityEngine;

/// <summary>
/// 誘導ミサイル
/// 常に狙うターゲットの位置を狙い続けます。
/// </summary>
public sealed class HomingMissle : BaseProjectile
{
    /// <summary>ターゲットに到達するまでの時間</summary>
    [SerializeField, Min(0.01f), Tooltip("ターゲットに到達するまでの時間")]
    public float period = 1.0f;

    /// <summary>加速度の上限（limitAccelerationがTrueの時のみ使用）</summary>
    [SerializeField, Min(0.01f), Tooltip("加速度の上限")]
    private float maxAcceleration = 100;
    /// <summary>加速度を制限するか？（Falseなら必中）</summary>
    [SerializeField, Tooltip("加速度を制限するか？（Falseなら必中）")]
    private bool limitAcceleration = true;

    public float homingTime = 0.5f;

    GameObject shotTarget;

    protected override void AddForce()
    {
        /**
         * d = vt + 1/2 at^2
         * であるから
         * a = (d - vt)*2/t^2
         * で求まるはずである。
         */

        Vector3 displacement = target.position - position;
        // Example: with the target 10 units ahead, velocity 0 and period 1, the acceleration is
        // (10 - 0) * 2 / 1 = 20 toward the target.
        acceleration = (displacement - velocity * period) * 2 / (period * period);

        // 最大値制限
        if (limitAcceleration && acceleration.sqrMagnitude > maxAcceleration * maxAcceleration)
        {
            acceleration = acceleration.normalized * maxAcceleration;
        }

        period -= Time.deltaTime;

        if (period < homingTime && !createTmpTarget)
        {
            if (shotTarget != null)
            {
                Destroy(shotTarget);
            }
            shotTarget = new GameObject();
            shotTarget.name = "HomingMissleTarget";
            shotTarget.transform.position = target.position;
            target = shotTarget.transform;
            createTmpTarget = true;
        }
    }

    /// <summary>
    /// Removes the temporary target so it does not outlive the missile.
    /// </summary>
    private void OnDestroy()
    {
        if (shotTarget != null)
        {
            Destroy(shotTarget);
        }
    }
}
