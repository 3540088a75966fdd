/*
 * Holds the trap-setting event's eligibility check and its animation-end hook, which ends the
 * event when the animation finishes.
 */
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using EasySelect;
using SensorToolkit;
using Animancer;
using UnityEngine.Rendering;

public partial class EnemyTrapSetEvent : EnemyEventBase
{
    public BehaviorDesigner.Runtime.BehaviorTree ai;
    public AnimancerComponent anim;

    public BTSetDataEnemy settingdata;

    TrapAreaObject tmpTrapArea;
    AnimancerState tmpState;
    public int trapSetMax = 10;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// True only for a non-null area whose data.isSet is false while the game is in PLAY and no
    /// enemy event is running. A null area gives false.
    /// </summary>
    bool CheckSetTrap(TrapAreaObject tao)
    {
        bool isCheck = false;

        if (tao != null)
        {
            if (tao.data.isSet == false && SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY)
            {
                if (eventManager.state == EnemyEventManager.EVENT_STATE.NONE)
                {
                    isCheck = true;
                }
            }
        }
        return isCheck;
    }

    //アニメの終了
    void AnimationComplate()
    {
        EventEnd();
    }
}
