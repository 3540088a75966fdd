/*
 * Plays an indexed voice through EnemyVoiceManager. Exec fires the voice and returns, while
 * ExecAsync also waits for the voice to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionOBSEventVoice : AIAction
{
    public int voiceIndex;
    private void Awake()
    {
    }
    public override bool Exec(AIActionManager manager)
    {
        SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayOBSVoice(voiceIndex);

        return true;
    }

    public override IEnumerator ExecAsync(AIActionManager manager)
    {
        SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayOBSVoice(voiceIndex);
        int loopCnt = 0;
        // Polls once per frame. The counter caps the wait at roughly 10,000 frames, about 167
        // seconds at 60 fps, in case playback never reports an end.
        while (SingletonMonoBehaviour<EnemyVoiceManager>.Instance.IsPlayOBSVoice(voiceIndex))
        {
            yield return null;
            if (loopCnt > 10000) break;
            loopCnt++;
        }
    }
 

    public override void Rename()
    {
        this.gameObject.name = "ActionOBSEventVoice";
    }
}
