using Animancer;
using DarkTonic.MasterAudio;
using UnityEngine;

public partial class EnemyTrapTriggerEvent
{
    /// <summary>
    /// The trap springs: the model turns to killAngle with the trap voice, the kill plays through
    /// killCamera, and the player dies when the kill clip ends.
    /// </summary>
    public void ShowKillEffect()
    {
        eventManager.OnEventStart();
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.WAIT;
        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.playerCamera.enabled = false;
        killCamera.gameObject.SetActive(true);

        anim.gameObject.transform.localEulerAngles = killAngle;
        MasterAudio.PlaySound3DAtTransform(trapVoice, anim.gameObject.transform);

        killAnim.Events.OnEnd = () =>
        {
            killAnim.Events.OnEnd = null;
            anim.Play(idleAnim, 0.2f, FadeMode.FixedSpeed);
            SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(9999);
        };
        PlayKillAnim();
    }
}
