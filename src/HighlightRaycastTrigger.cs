/*
 * Lets raycast events set and reset the highlight on a HighLightBase in RAY mode, with an enable
 * switch. If no component is assigned in the inspector, it falls back to one on the same object.
 */
using UnityEngine;


public class HighlightRaycastTrigger : MonoBehaviour {
    public bool isEnabled = true;
    public HighLightBase highLight;

    private void Start() {
        if (highLight == null) {
            highLight = this.gameObject.GetComponent<HighLightBase>();
        }
    }

    public void RaycastSetHighlight() {
        if (isEnabled) {
            highLight.SetHighlight(HighLightBase.MODE.RAY);
        }
    }
    /// <summary>
    /// With the bridge, this RAY reset does nothing if the range sensor lit the object first.
    /// </summary>
    public void RaycastResetHighlight() {
        highLight.ResetHighlight(HighLightBase.MODE.RAY);
    }

    public void SetEnabled(bool val) {
        isEnabled = val;
        if (highLight == null) {
            highLight = this.gameObject.GetComponent<HighLightBase>();
        }

        // Disabling sends a RANGE reset rather than RAY. On the bridge that clears the highlight
        // whichever mode set it.
        if (isEnabled == false) {
            if (highLight != null) {
                highLight.ResetHighlight(HighLightBase.MODE.RANGE);
            }
        }
    }
}
