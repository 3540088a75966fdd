/*
 * Sends the inspector-chosen localization term to GameLogView as a custom log line.
 */
using UnityEngine;
using I2.Loc;

public class GameLogViewBridge : MonoBehaviour
{
    [TermsPopup()]
    public string key;

    public void Send()
    {
        SingletonMonoBehaviour<GameLogView>.Instance.ShowCustomLog(key);
    }

}
