using DG.Tweening;
using UniRx;
using UnityEngine;

public partial class HideAreaObject
{
    /// <summary>
    /// Springs the hidden target out: SHOW is announced, the show clip plays, and the target walks
    /// the path (or finishes at the clip's end) before HideEventEndCheck.
    /// </summary>
    public void ShowEnemy()
    {
        state = HIDE_STATE.SHOW;
        onShowEvent.Invoke();
        MessageBroker.Default.Publish(this);

        if (lookAtPlayer && SingletonMonoBehaviour<PlayerStateManager>.Instance != null)
        {
            var playerPos = SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform.position;
            tmpTarget.LookAt(new Vector3(playerPos.x, tmpTarget.position.y, playerPos.z));
        }

        if (tmpAnim != null && showClip != null)
        {
            tmpState = tmpAnim.Play(showClip, 0.2f);
            tmpState.ApplyFootIK = true;
        }

        if (useTween && path.Count > 0)
        {
            // A Reset while the path runs completes the tween; the state check stops it going on.
            tw = tmpTarget.DOPath(MakePath(), twDulation, pathType)
                .SetDelay(twDelayPath)
                .SetEase(ease)
                .OnComplete(() =>
                {
                    if (state == HIDE_STATE.SHOW)
                    {
                        HideEventEndCheck();
                    }
                });
        }
        else if (tmpState != null)
        {
            tmpState.Events.OnEnd = () =>
            {
                if (state == HIDE_STATE.SHOW)
                {
                    HideEventEndCheck();
                }
            };
        }
        else
        {
            HideEventEndCheck();
        }
    }

    /// <summary>
    /// Plays the finish clip after the path; its end completes the event.
    /// </summary>
    public void TweenComplateAnim()
    {
        if (state != HIDE_STATE.SHOW)
        {
            return;
        }

        tmpState = tmpAnim.Play(twCompClip, 0.2f);
        tmpState.ApplyFootIK = true;
        tmpState.Events.OnEnd = () =>
        {
            if (state == HIDE_STATE.SHOW)
            {
                HideEventComplate();
            }
        };
    }
}
