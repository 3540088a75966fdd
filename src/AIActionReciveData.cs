/*
 * Message that carries the event ID that receivers filter on.
 */
using UnityEngine;


public class AIActionReciveData
{
    /// <summary>イベントID</summary>
    public int eventID;
}
