/*
 * Drives a Highlight Plus effect from the highlight calls and remembers which sensor lit the
 * object. At Start it finds or adds a HighlightEffect and loads the profile into it. Until Start
 * has run, every call is a no-op because the effect is still null.
 */
using HighlightPlus;
using UnityEngine;

[DisallowMultipleComponent]
public class HighLightPluseBridge : HighLightBase {

    public HighlightProfile profile;
    HighlightEffect effect;

    void Start() {
        // Reuses an existing effect so that running setup twice does not stack a second component.
        effect = this.gameObject.GetComponent<HighlightEffect>();
        if (effect == null) {
            effect = this.gameObject.AddComponent<HighlightEffect>();
        }

        effect.ProfileLoad(profile);
    }

    /// <summary>
    /// A second set call while already lit is ignored, mode included. So a RAY call after RANGE lit
    /// the object keeps RANGE as the owner.
    /// </summary>
    public override void SetHighlight(MODE mode = MODE.RAY) {
        if (effect != null && effect.highlighted == false) {
            //モードを切り替える
            sensorMode = mode;

            effect.highlighted = true;
        }
    }

    /// <summary>
    /// A highlight that came from RANGE is cleared only by a RANGE reset; a highlight that came
    /// from RAY is cleared by either mode. Example: the range sensor lights the object, then the
    /// raycast leaves it with a RAY reset, and the glow stays on.
    /// </summary>
    public override void ResetHighlight(MODE mode = MODE.RAY) {
        
        //銃の場合かつ遠距離から銃距離に入った場合
        if (effect != null && effect.highlighted == true) {
            if(sensorMode == MODE.RANGE) {
                //遠距離から入ってきた場合はRANGEが来た場合のみ,解除を行うようにしとく
                if(mode == MODE.RANGE) {
                    effect.highlighted = false;
                }
            }
            else {
                //通常時は解除にする（仕様上銃に入った場合　GameObject.Destroy）
                effect.highlighted = false;
            }
        }
    }

    /// <summary>
    /// 強制的にハイライトを解除させるめそっど
    /// </summary>
    public void ForceReset() {
        // Clears the effect whatever the recorded mode is, bypassing the RANGE/RAY rule above.
        if (effect != null) {
            effect.highlighted = false;
        }
    }
}
