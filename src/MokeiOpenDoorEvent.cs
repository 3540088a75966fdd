/// <summary>
/// Ends a door-opening animation by releasing the event lock, restoring AI and pathfinding, then
/// resuming run or walk by IsChase.
/// </summary>
public class MokeiOpenDoorEvent : EnemyOpenDoorEvent
{
    public ZintaimokeiAI mokei;

    public override void AnimationComplate() {
        eventManager.OnEventEnd();
        ai.EnableBehavior();
        aipath.enabled = true;
        if ((bool)ai.GetVariable("IsChase").GetValue() == true)
        {
            anim.Play(mokei.runAnim, 0.2f);
        }
        else
        {
            anim.Play(mokei.walkAnim, 0.2f);
        }
    }
}
