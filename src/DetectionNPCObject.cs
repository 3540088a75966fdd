/*
 * Marks an object that an NPC can act on once. Awake enables it, turns its collider on and gives
 * it a kinematic Rigidbody if none exists. IsExec reports true only while enabled and not yet run;
 * RemoveEvent flips it to run and turns the collider off, after which IsExec stays false.
 */
using Pathfinding;
using SensorToolkit;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

//指定したオブジェクトの検出した時の操作
public class DetectionNPCObject : MonoBehaviour
{
    public AIActionManager action;

    //　有効かどうか
    public bool isEnabled = true;

    //　アニメーションを実行したか
    bool isExec = false;

    //　コライダー
    public Collider detectionObjectCollider;

    //　破棄
    public bool autoRemove = true;

    public UnityEvent onComplateEvent;

    void Awake()
    {
        // Awake resets isEnabled to true whatever the inspector held.
        isEnabled = true;

        if (detectionObjectCollider != null)
        {
            detectionObjectCollider.enabled = true;
        }

        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            // Kinematic and gravity-free, so the added body never moves the object.
            var rigid = this.gameObject.AddComponent<Rigidbody>();
            rigid.isKinematic = true;
            rigid.useGravity = false;
        }
    }

    //　実行したかどうか
    public bool IsExec()
    {
        //　アクティブじゃない
        if (isEnabled == false)
            return false;

        //　実行済み
        if (isExec == false)
            return true;

        // Reached only when enabled and already run.
        return false;
    }

    //　アクティブじゃなくする
    public void RemoveEvent()
    {
        // Marks the event as run and turns off the collider. isEnabled is left as it is.
        isExec = true;

        if (detectionObjectCollider != null)
        {
            detectionObjectCollider.enabled = false;
        }
    }
}
