/*
 * Base component that supplies the save key for the ES3 int read and write components.
 */
using UnityEngine;

public class PlayerprefsBase : MonoBehaviour
{
    private string[] varList = new string[]{
        "GameClearFlg",
        "StreamerFlg",
        "AppendDiskFlg",
        "OyaziFlg"
    };

    public string key = "";
}
