using System.Linq;
using Animancer;
using UnityEngine;

public partial class EnemyTrapSetEvent
{
    /// <summary>
    /// Stops the enemy on the trap area while the trap's create clip plays with the set-trap voice;
    /// the trap is made when the clip ends.
    /// No trap is set once trapSetMax traps are waiting.
    /// </summary>
    public void SetTrapEvent(TrapAreaObject tao)
    {
        if (!CheckSetTrap(tao))
        {
            return;
        }
        if (FindObjectsOfType<TrapCreateData>().Count(x => x.isSet) >= trapSetMax)
        {
            return;
        }

        tmpTrapArea = tao;
        eventManager.OnEventStart();
        ai.DisableBehavior();
        SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlaySetTrap();
        tmpState = anim.Play(tao.data.trapData.trapCreateAnim, 0.2f);
        tmpState.Events.OnEnd = AnimationComplate;
    }

    public void EventEnd()
    {
        if (tmpTrapArea != null)
        {
            tmpTrapArea.data.CreateTrap();
            tmpTrapArea = null;
        }

        eventManager.OnEventEnd();
        ai.EnableBehavior();
        if ((bool)ai.GetVariable("IsChase").GetValue())
        {
            anim.Play(settingdata.data.run, 0.2f);
        }
        else
        {
            anim.Play(settingdata.data.walk, 0.2f);
        }
    }
}
