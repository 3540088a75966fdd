/*
 * Marks an item that starts inert and becomes usable later. Awake disables it and its collider,
 * caches the selector and adds a kinematic Rigidbody if absent. SetItem enables both; IsExec then
 * reports true until OnExec marks it run and disables selection. The flags thus move one way:
 * disabled, enabled and unrun, then run.
 */
using Pathfinding;
using SensorToolkit;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;
using UnityEngine.SceneManagement;
using EasySelect;
using UnityEngine.Events;

//指定したオブジェクトの検出した時の操作
public class DetectionObject : MonoBehaviour
{
    //　アニメーションクリップ
    public AnimationClip clip;

    //　データ
    public BlendShapeDataList shapeData;

    //　有効かどうか
    public bool isEnabled = true;

    //　イベント実行時間
    public float eventTimeSec;

    //　アニメーションを実行したか
    bool isExec = false;

    //　コライダー
    public Collider detectionObjectCollider;

    //　破棄
    public bool autoRemove =  true;

    SelectorObject selector = null;
    public UnityEvent onComplateEvent;

    void Awake()
    {
        // Overrides the inspector value, so the item cannot be used before SetItem.
        isEnabled = false;
        if (detectionObjectCollider != null)
        {
            detectionObjectCollider.enabled = false;
        }

        if (selector == null)
        {
            // May stay null; OnExec checks before touching it.
            selector = this.gameObject.GetComponent<SelectorObject>();
        }

        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            var rigid = this.gameObject.AddComponent<Rigidbody>();
            rigid.isKinematic = true;
            rigid.useGravity = false;
        }
    }

    //　実行したかどうか
    public bool IsExec() {
        //　アクティブじゃない
        if (isEnabled == false)
            return false;

        //　実行済み
        if (isExec == false)
            return true;

        // Reached only when enabled and already run.
        return false;
    }

    //　アニメーションを実行したことに書き換え
    public void OnExec() {
        // After this, IsExec returns false for good, since nothing clears isExec.
        isExec = true;

        if (selector != null)
        {
            selector.isEnabled = false;
        }
    }

    //　有効にするのはTimelineで
    public void SetItem()
    {
        // SetItem does not reset isExec, so an item already run stays spent.
        isEnabled = true;

        if (detectionObjectCollider != null)
        {
            detectionObjectCollider.enabled = true;
        }
    }
}
