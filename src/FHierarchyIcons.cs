using UnityEngine;

/// <summary>
/// Static helper whose constructor and icon methods have empty bodies, and whose GetTex returns
/// null for every name.
/// </summary>
public class FHierarchyIcons
{
    static FHierarchyIcons()
    {
    }


    private static void EvaluateIcons(int instanceId, Rect selectionRect)
    {
    }


    private static void DrawIcon(string texName, Rect rect)
    {
    }

    private static Texture2D GetTex(string name)
    {
        return null;
    }
}
