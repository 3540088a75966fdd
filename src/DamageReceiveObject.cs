/*
 * Tracks hit points for an object that a TakeDamageObject can hit. TakeDamage subtracts the
 * attacker's dmgValue. It raises onDeadEvent once life reaches zero or below, and onDamageEvent
 * otherwise. Reset restores the life and layer recorded in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class DamageReceiveObject : MonoBehaviour
{

    public float life;
    public bool IsDead
    {
        get
        {
            return _isDead;
        }
    }
    private bool _isDead = false;
    float lifeMax;
    int defaultLayer;
    public UnityEvent onDamageEvent;
    public UnityEvent onDeadEvent;

    // Start is called before the first frame update
    void Start()
    {
        // The inspector value of life becomes the maximum that Reset restores.
        lifeMax = life;
        defaultLayer = this.gameObject.layer;
    }


    public void Reset()
    {
        _isDead = false;
        life = lifeMax;
        this.gameObject.layer = defaultLayer;
    }

    public void TakeDamage(TakeDamageObject dmgobj)
    {
        Debug.Log("ダメージくらいまっす");

        life -= dmgobj.dmgValue;
        if (life <= 0)
        {
            _isDead = true;
            // Layer 2 is Unity's built-in Ignore Raycast layer.
            this.gameObject.layer = 2;
            onDeadEvent.Invoke();
        }
        else
        {
            onDamageEvent.Invoke();
        }
    }
}
