/*
 * Base highlight component with a sensor mode of RAY or RANGE. SetHighlight records the mode and
 * logs; ResetHighlight only logs. Subclasses override both to drive a real effect.
 */
using UnityEngine;

public class HighLightBase : MonoBehaviour {
    //プロパティ
    public enum MODE {
        RAY,    //銃
        RANGE   //遠距離
    }
    public MODE sensorMode = MODE.RANGE;

    /// <summary>
    /// The mode defaults to RAY when no argument is given, even though the field itself starts as
    /// RANGE.
    /// </summary>
    public virtual void SetHighlight(MODE mode = MODE.RAY) {
        sensorMode = mode;
        Debug.Log("ハイライトされました");
    }

    public virtual void ResetHighlight(MODE mode = MODE.RAY) {
        Debug.Log("ハイライト解除");
    }

}
