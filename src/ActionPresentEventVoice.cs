/*
 * Plays the present voice through EnemyVoiceManager and returns at once, without waiting for the
 * voice to end.
 */
using UnityEngine;

public class ActionPresentEventVoice : AIAction
{
    private void Awake()
    {
        isAsync = false;
    }
    public override bool Exec(AIActionManager manager)
    {
        SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayPresentVoice();

        return true;
    }

    public override void Rename()
    {
        this.gameObject.name = "ActionPresentEventVoice";
    }
}
