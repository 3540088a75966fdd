// Stand-in for the colour picker asset's ColorPicker (global namespace): holds the picked colour.
using UnityEngine;

public class ColorPicker : MonoBehaviour
{
    public Color color = Color.white;

    public Color PUBLIC_GetColor()
    {
        return color;
    }
}
