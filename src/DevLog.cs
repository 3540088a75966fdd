/*
 * Wraps Debug.Log so that calls to Log are compiled away unless the DEVLOG_ON symbol is defined.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;


public static class DevLog
{
    [Conditional("DEVLOG_ON")]
    public static void Log(System.Object message)
    {
        Debug.Log(message);
        
    }
}
