/*
 * Collects the scene's Canvas components with GetAllGUI. Only while in play mode, Hide disables
 * every canvas in the list built by the last GetAllGUI call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CaptureMode : MonoBehaviour
{
    public List<Canvas> guiList;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void GetAllGUI()
    {
        guiList = FindObjectsOfType<Canvas>().ToList();
    }

    public void Hide()
    {
        if (Application.isPlaying == false)
        {
            return;
        }
        guiList.ForEach(x =>x.enabled = false);
    }
}
