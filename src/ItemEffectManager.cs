/*
 * Links two timed item effects, infinite stamina and speed-up, to the player's movement settings
 * and to one icon gauge each. A Start method starts the effect's timer, turns the setting on and
 * shows the gauge; when the effect data raises its completion event, the matching Stop method
 * turns the setting off and hides the gauge.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class ItemEffectManager : SingletonMonoBehaviour<ItemEffectManager>
{
    public ItemEffectData staminaInfinityMode;
    public IconGazeGUI staminaInfinityGaze;
    public ItemEffectData speedUpMode;
    public IconGazeGUI speedUpModeGaze;

    // Start is called before the first frame update
    void Start()
    {
        staminaInfinityMode.onComplateEvent.Subscribe(x =>
        {
            StopStaminaMode();
        }).AddTo(this);

        speedUpMode.onComplateEvent.Subscribe(x =>
        {
            StopSpeedUpMode();
        }).AddTo(this);

        // Each frame in the EFFECT state the gauge gets the remaining share: with timerCount 4 and
        // effectTimeSec 10 as floats, it is set to 0.6.
        this.UpdateAsObservable().Where(x => staminaInfinityMode.state == ItemEffectData.STATE.EFFECT)
            .Subscribe(x =>
            {
                staminaInfinityGaze.UpdateGaze(1 - (staminaInfinityMode.timerCount / staminaInfinityMode.effectTimeSec));
            }).AddTo(this);

        this.UpdateAsObservable().Where(x => speedUpMode.state == ItemEffectData.STATE.EFFECT)
           .Subscribe(x =>
           {
               speedUpModeGaze.UpdateGaze(1 - (speedUpMode.timerCount / speedUpMode.effectTimeSec));
           }).AddTo(this);
    }

    public void StartStaminaMode()
    {
        staminaInfinityMode.StartTimer();
        PlayerStateManager.Instance.StaminaSetting(true);
        staminaInfinityGaze.Show();
    }

    /// <summary>
    /// Does not touch the timer; besides direct calls, it runs from the completion event subscribed
    /// in Start.
    /// </summary>
    public void StopStaminaMode()
    {
        PlayerStateManager.Instance.StaminaSetting(false);
        staminaInfinityGaze.Hide();
    }

    public void StartSpeedUpMode()
    {
        speedUpMode.StartTimer();
        PlayerStateManager.Instance.MoveSpeedSetting(true);
        speedUpModeGaze.Show();
    }

    public void StopSpeedUpMode()
    {
        PlayerStateManager.Instance.MoveSpeedSetting(false);
        speedUpModeGaze.Hide();
    }
}
