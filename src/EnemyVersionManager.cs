/*
 * Tracks which enemy version stage is active, starting at DEFAULT. Each upgrade method sets the
 * stage and fires its own UnityEvent so scene objects can react.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyVersionManager : SingletonMonoBehaviour<EnemyVersionManager>
{
    public enum VERSION
    {
        DEFAULT,
        UPDATE1,
        UPDATE2,
        UPDATE3,
    }

    VERSION version;

    public UnityEvent ver1Event, ver2Event;

    // Start is called before the first frame update
    void Start()
    {
        version = VERSION.DEFAULT;
    }

    /// <summary>
    /// Calling this again sets the same value and invokes ver1Event again, since there is no guard
    /// against repeats.
    /// </summary>
    public void UpdateVer1()
    {
        version = VERSION.UPDATE1;
        ver1Event.Invoke();
    }

    public void UpdateVer2()
    {
        version = VERSION.UPDATE2;
        ver2Event.Invoke();
    }

    public VERSION CurrentVersion()
    {
        return version;
    }
}
