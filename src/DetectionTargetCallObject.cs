/*
 * Publishes a DetectionSenderData message on the UniRx MessageBroker. The message carries a new
 * empty "MovePoint" object at this object's position, a look animation clip and blend shape data.
 * OnExec only sends while isEnabled is true, and OnExecTrap always sends. Both leave isEnabled
 * false, so later OnExec calls do nothing.
 */
using UnityEngine;
using Animancer;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// 敵を呼び寄せるための目標位置を送るオブジェクト
/// 敵を誘導するオブジェクトにアタッチする
/// </summary>
public class DetectionTargetCallObject : MonoBehaviour
{
    public bool isEnabled = true;
    public AnimationClip lookAnimClip;
    public BlendShapeDataList shapeData;

    void Start()
    {
    }

    public void OnExec()
    {
        if (!isEnabled) return;

        SendData();
    }

    public void OnExecTrap()
    {
        SendData();
    }

    void SendData()
    {
        // A separate object holds the position, so it still exists after DeleteObject destroys
        // this one.
        GameObject obj = new GameObject();
        obj.name = "MovePoint";
        obj.transform.position = this.gameObject.transform.position;
        // Sets each Euler angle to one degree.
        obj.transform.eulerAngles = Vector3.one;

        var data = new DetectionSenderData();
        data.target = obj;
        data.lookAnimClip = lookAnimClip;
        data.shapeData = shapeData;
        MessageBroker.Default.Publish(data);

        isEnabled = false;
        Debug.Log("敵を呼び寄せますよ");
    }

    public void DeleteObject()
    {
        Debug.Log("オブジェクトを削除する");
        Destroy(this.gameObject);
    }
}
