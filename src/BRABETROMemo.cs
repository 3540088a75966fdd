/*
 * Stores a multi-line note that ShowLog writes to the Unity console.
 */
using UnityEngine; 


public class BRABETROMemo : MonoBehaviour
{
    [TextArea()]
    public string memo;

    public void ShowLog() {
        Debug.Log(memo);
    }
}
