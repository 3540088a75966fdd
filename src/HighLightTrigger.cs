/*
 * Builds a proximity sensor at runtime and maps its detections to RANGE highlight calls on this
 * object's HighLightBase. Start creates a child object named "Sensor" carrying a trigger sphere of
 * radius `range` and a TriggerSensor filtered by DetectsOnLayers. Detection sets the highlight and
 * losing detection resets it.
 */
using UnityEngine;
using SensorToolkit;

public class HighLightTrigger : MonoBehaviour {
    public bool isEnabled = true;
    TriggerSensor sensor;
    HighLightBase highLight;

    public const float range = 3;
    public LayerMask DetectsOnLayers;

    void Start() {
        //センサーオブジェクトの動的生成
        GameObject go = new GameObject();
        go.name = "Sensor";
        // The child's layer is fixed at 21, whatever layer the parent uses.
        go.layer = 21;
        go.transform.parent = this.gameObject.transform;
        // The chained assignment zeroes both local position and local rotation, so the sphere sits
        // centred on the parent.
        go.transform.localPosition = go.transform.localEulerAngles = Vector3.zero;

        //コライダーセットアップ（アイテム巡回コライダーの設定）
        SphereCollider col = go.AddComponent<SphereCollider>();
        col.isTrigger = true;
        // The radius is in the child's local space, so a scaled parent scales the detection
        // distance too.
        col.radius = range;

        //センサー設定
        sensor = go.AddComponent<TriggerSensor>();
        sensor.DetectsOnLayers = DetectsOnLayers;

        // The listeners ignore which object was detected, so any object on the chosen layers turns
        // the highlight on or off.
        sensor.OnDetected.AddListener(ShowHighlight);
        sensor.OnLostDetection.AddListener(ResetHighlight);

        //初期化
        highLight = this.gameObject.GetComponent<HighLightBase>();
    }


    /// <summary>
    /// Nothing happens while disabled. A target detected during that time is not highlighted later,
    /// only on its next detection.
    /// </summary>
    public void ShowHighlight(GameObject go, Sensor s) {
        if (isEnabled) {
            highLight.SetHighlight(HighLightBase.MODE.RANGE);
        }
    }

    /// <summary>
    /// The reset runs even while disabled, so leaving the range still clears the highlight.
    /// </summary>
    public void ResetHighlight(GameObject go, Sensor s) {
        highLight.ResetHighlight(HighLightBase.MODE.RANGE);
    }

    public void SetEnabled(bool val) {
        isEnabled = val;
        // The lookup is repeated here because this can be called before Start has cached the
        // component.
        if (highLight == null) {
            highLight = this.gameObject.GetComponent<HighLightBase>();
        }

        if (isEnabled == false) {
            if (highLight != null) {
                highLight.ResetHighlight(HighLightBase.MODE.RANGE);
            }
        }
    }
}
