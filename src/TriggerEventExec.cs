/*
 * Invokes onTriggerEvent when a collider enters this object's trigger. With isOnce set, Take(1)
 * ends the stream after the first entry.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;

public class TriggerEventExec : MonoBehaviour
{
    public UnityEvent onTriggerEvent;
    public bool isOnce = true;

    private bool isExec;

    void Start()
    {
        if (isOnce)
        {
            this.OnTriggerEnterAsObservable().Take(1).Subscribe(x => onTriggerEvent.Invoke()).AddTo(gameObject);
        }
        else
        {
            this.OnTriggerEnterAsObservable().Subscribe(x => onTriggerEvent.Invoke()).AddTo(gameObject);
        }
    }

    /// <summary>
    /// Invokes the event directly, ignoring isOnce.
    /// </summary>
    void Debug()
    {
        onTriggerEvent.Invoke();
    }

}
