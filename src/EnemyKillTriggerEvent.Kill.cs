using Animancer;
using UnityEngine;

public partial class EnemyKillTriggerEvent
{
    /// <summary>
    /// Stops the enemy and the player, shows the kill through killCamera, and kills the player when
    /// the kill clip ends.
    /// </summary>
    public void ShowKillEffect()
    {
        eventManager.OnEventStart();
        ai.DisableBehavior();
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.WAIT;
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.playerCamera.enabled = false;
        killCamera.gameObject.SetActive(true);

        killAnim.Events.OnEnd = () =>
        {
            killAnim.Events.OnEnd = null;
            anim.Play(idleAnim, 0.2f, FadeMode.FixedSpeed);
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(9999);
        };
        PlayKillAnim();
    }
}
