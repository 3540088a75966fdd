/*
 * Watches for enemies near this object and announces a detection once. While isEnabled is true,
 * each frame pulses the range sensor. OnExec runs only when enabled, not yet executed, and one
 * detected object is a known enemy; it then disables the selector and publishes a
 * DetectionSenderData on the message broker. Publishing clears isEnabled, which halts pulsing and
 * further OnExec calls until TimerSet's delay sets it back and invokes execAction.
 */
using System.Linq;
using Pathfinding;
using SensorToolkit;
using UnityEngine;
using UniRx;
using System;
using UniRx.Triggers;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using EasySelect;
using DunGen;
using Animancer;

//検出したオブジェクトの処理
public class DetectionEnemyCallObject : MonoBehaviour
{
	//　センサーの種類
    public SensorToolkit.RangeSensor sensor;

    //　実行秒数
    public float execSec = 2;

    //　見るアニメーション
    public AnimationClip lookAnimClip;

    //　有効かどうか
    public bool isEnabled = true;

    //　データ
    public BlendShapeDataList shapeData;

    bool isExec = false;

    EasySelect.SelectorObject selector = null;

    public UnityEvent execAction;

    private void Awake()
    {
        if (selector == null)
        {
            selector = gameObject.GetComponent<SelectorObject>();
        }

        // The added Rigidbody is kinematic and gravity-free, so physics never moves the object.
        if (this.gameObject.GetComponent<Rigidbody>() == null)
        {
            var rigid = this.gameObject.AddComponent<Rigidbody>();
            rigid.isKinematic = true;
            rigid.useGravity = false;
        }
    }

    private void Start()
    {
        // AddTo ties the subscription to this GameObject, so pulsing stops once it is destroyed.
        this.UpdateAsObservable()
            .Where(x => isEnabled == true)
            .Subscribe(x =>
           {
               sensor.Pulse();
           })
            .AddTo(this.gameObject);
    }

	//　破壊処理
    public void ObjectCrash()
    {
        // Clearing isEnabled first makes any OnExec later in the same frame return early, since
        // Destroy takes effect only at frame end.
        isEnabled = false;

        Destroy(this.gameObject);
    }

	//　イベントの発行
    public void OnExec() {

		//　アクティブじゃない
        if (isEnabled == false)
            return;

		//　実行済み
        if (isExec == true)
            return;

		//　なにかチェック
        if (CheckTarget() == false)
            return;

        if (selector != null)
        {
            selector.isEnabled = false;
        }

        SendData();
    }

	//　　　ターゲットのチェック
    bool CheckTarget()
    {
        bool ret = false;

        // Stops at the first enemy found; an empty detection list leaves the result false.
        for (int i = 0; i < sensor.DetectedObjects.Count; i++)
        {
            var val = sensor.DetectedObjects[i];
            if (GameManager.Instance.HasEnemyObject(val) == true)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    //　検出したオブジェクトの登録　
    void SendData()
    {
        // The published target is a separate empty object at this position, not this object, so it
        // outlives this object's destruction.
        var obj = new GameObject();
        obj.name = "MovePoint";
        obj.transform.position = this.gameObject.transform.position;
        obj.transform.eulerAngles = Vector3.one;

        //　検出したゲームオブジェクト
        var dt = new DetectionSenderData();
        dt.target = obj;
        dt.lookAnimClip = lookAnimClip;
        dt.shapeData = shapeData;

        MessageBroker.Default.Publish(dt);

        // Prevents a second publish and stops per-frame pulses until TimerSet's timer re-enables.
        isEnabled = false;
    }

	//　イベントの実行
    public void TimerSet()
    {
        //　選択を無効にする
        if (selector != null)
        {
            selector.isEnabled = false;
        }

        // Fires once after execSec seconds (e.g. 2 by default), re-enabling detection and raising
        // execAction; destroying the object first cancels it.
        Observable.Timer(TimeSpan.FromSeconds(execSec))
          .Take(1)
          .Subscribe(x =>
          {
              isEnabled = true;

              execAction.Invoke();

          })
          .AddTo(this.gameObject);
    }
    
    //　自動で削除する
    public void DeleteObject()
    {
        // Marking as executed makes OnExec ignore calls arriving before the deferred destroy
        // happens.
        isExec = true;

        Destroy(this.gameObject);
    }
}
