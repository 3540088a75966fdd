/*
 * While the player's camera sensor overlaps and isEnalbed is set, the subject plays poseClip when
 * the selected inventory item has ID 36 and returns to defaultClip when it does not or when the
 * sensor is left. OnShot fires photoEvent only while enabled. Without a photoSensor, no pose logic
 * is wired.
 */
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using UniRx.Triggers;
using EasySelect;

public class PhotoSubjectBase : MonoBehaviour
{
    public UnityEvent photoEvent;
    public Collider photoSensor;
    public AnimationClip poseClip;
    public AnimationClip defaultClip;
    public SimpleAnimancerPlay anim;

    public bool isEnalbed;
    public bool onPlayerCamRange;
    public bool onPoseAnim;

    void Start()
    {
        if (photoSensor != null)
        {
            photoSensor.isTrigger = true;

            // Enter and exit react to any collider, not only the player's.
            photoSensor.OnTriggerEnterAsObservable().Where(x => isEnalbed).Subscribe(x =>{
                onPlayerCamRange = true;
            }).AddTo(this.gameObject);

            photoSensor.OnTriggerExitAsObservable().Where(x => isEnalbed).Subscribe(x => {
                // Exit resets both flags, so the next entry starts unposed.
                anim.PlayAnim(defaultClip);
                onPlayerCamRange = false;
                onPoseAnim = false;
            }).AddTo(this.gameObject);

            this.UpdateAsObservable().Where(x=>onPlayerCamRange).Subscribe(x=>
            {
                var heldItem = EasySelectInventoryCore.Instance.GetSelectSlotItemData();

                // onPoseAnim makes each clip start only on a change, not every frame.
                if (!onPoseAnim)
                {
                    if(heldItem != null && heldItem.itemID == 36){
                        anim.PlayAnim(poseClip);
                        onPoseAnim = true;
                    }
                } else{
                    if(heldItem == null || heldItem.itemID != 36){
                        anim.PlayAnim(defaultClip);
                        onPoseAnim = false;
                    }
                }

            }).AddTo(this.gameObject);

        }
    }


    public void OnShot()
    {
        if (isEnalbed)
        {
            Debug.Log("写真撮影イベント");
            photoEvent.Invoke();
        }
    }
}
