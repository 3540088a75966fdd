using Animancer;
using UnityEngine;

public partial class MokeiPlayerSensorEvent
{
    /// <summary>
    /// Reaching the player stops the move and plays the attack; its end goes to WAIT.
    /// </summary>
    public void MoveComplate()
    {
        StopMove();
        state = STATE.ATTACK;
        attackAnim.Events.OnEnd = () =>
        {
            attackAnim.Events.OnEnd = null;
            WaitState();
        };
        anim.Play(attackAnim, 0.2f);
    }
}
