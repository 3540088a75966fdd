using Animancer;
using EasySelect;
using UnityEngine;

public partial class EnemyOpenDoorEvent
{
    /// <summary>
    /// Stops the enemy in front of a closed door and plays the open clip; OpenDoor and
    /// AnimationComplate follow from the clip.
    /// </summary>
    public void PlayOpenDoorAnim()
    {
        SelectorDoorObject selector = sensor.DetectedObjects[0].GetComponent<SelectorDoorObject>();
        if (selector == null || selector.isOpen)
        {
            return;
        }

        eventManager.OnEventStart();
        ai.DisableBehavior();
        aipath.enabled = false;
        doorOpenAnim.Events.OnEnd = () =>
        {
            doorOpenAnim.Events.OnEnd = null;
            OpenDoor();
            AnimationComplate();
        };
        anim.Play(doorOpenAnim, 0.2f, FadeMode.FixedSpeed);
    }
}
