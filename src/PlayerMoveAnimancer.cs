/*
 * Chooses the player's body animation every frame from the first-person controller. Any movement
 * plays walk or run depending on the run flag, and no movement plays idle and stops the footstep
 * sound. The per-frame subscription is bound to this GameObject, so it ends when the object is
 * destroyed.
 */
using UnityEngine;


using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using ECM.Controllers;

public class PlayerMoveAnimancer : MonoBehaviour
{
    public BaseFirstPersonController controller;

    public Animancer.AnimancerComponent anim;

    public AnimationClip idleAnim;

    public AnimationClip walkAnim;

    public AnimationClip runAnim;

    public FootStepEvent footStep;


    // Start is called before the first frame update
    void Start()
    {
        this.UpdateAsObservable().Subscribe(x =>
        {
            if (controller.moveDirection.magnitude > 0)
            {
                //歩いている時
                if (!controller.run)
                {
                    PlayAnim(walkAnim);
                }
                else//走っている時
                {
                    PlayAnim(runAnim);
                }
            }
            else
            {
                //立ち止まってる時
                PlayAnim(idleAnim);

                if (footStep != null)
                {
                    footStep.StopSound();
                }
            }

        }).AddTo(this.gameObject);
    }

    private void PlayAnim(AnimationClip clip)
    {
        // Skipping a clip that is already playing keeps the per-frame call from restarting its
        // fade on every frame.
        if (anim.IsPlayingClip(clip)) return;

        anim.Play(clip, 0.2F, Animancer.FadeMode.FixedSpeed);
    }
}
