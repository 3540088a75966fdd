/*
 * Runs every frame in edit and play mode, pushing FinalResolution to the attached light's custom
 * shadow resolution and keeping FinalResolution at twice Value. Reset acts as a one-shot Inspector
 * button restoring 2048/4096, and negative Values are zeroed.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UnityEngine.Light))]
[AddComponentMenu("RealToon/Tools/Custom Shadow Resolution")]
public class CustomShadowResolution : MonoBehaviour
{
    [HeaderAttribute("Custom Shadow Resolution V1.0.0")]
    [HeaderAttribute("Note: Higher Shadow Resolution = More GPU RAM Usage.")]
    [HeaderAttribute("For RealToon Built-In RP Only")]
    [SpaceAttribute(10)]
    [Tooltip("Input value")]
    public int Value = 2048;

    [Tooltip("Final Resolution (Value * 2)")]
    public int FinalResolution = 4096;

    [SpaceAttribute(10)]
    [TooltipAttribute("Reset to default value")]
    public bool Reset = false;

    /// <summary>
    /// The light receives FinalResolution before it is recomputed, so a new Value reaches the light
    /// one Update later: Value 1024 gives 2048 on the next frame.
    /// </summary>
    void Update()
    {
        //Apply the final resolution on the light
        GetComponent<Light>().shadowCustomResolution = FinalResolution;

        //Resolution is always value * 2
        FinalResolution = Value * 2;


        //Reset values
        if (Reset == true)
        {
            // Overrides the doubled value computed above, then clears itself so it fires once.
            Value = 2048;
            FinalResolution = 4096;
            Reset = false;
        }

        //make sure Value is not lower than zero
        if (Value < 0)
        {
            // Value -5 would give FinalResolution -10 above; both become 0 here.
            Value = 0;
            FinalResolution = 0;
        }

    }

	
}
