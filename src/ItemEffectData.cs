/*
 * Times one item effect. StartTimer begins adding scaled frame time, and once the total exceeds
 * effectTimeSec the state becomes COMPLATE and onComplateEvent fires once with this component.
 * Reset returns to NONE without firing.
 */
using UniRx;
using UnityEngine;

public class ItemEffectData : MonoBehaviour
{
    public float effectTimeSec;
    public float timerCount;
    public enum STATE
    {
        NONE,
        EFFECT,
        COMPLATE
    }
    public STATE state;
    public Subject<ItemEffectData> onComplateEvent = new Subject<ItemEffectData>();
    // Start is called before the first frame update
    void Start()
    {
        state = STATE.NONE;
    }

    public void StartTimer()
    {
        state = STATE.EFFECT;
        timerCount = 0.0f;
    }

    public void Reset()
    {
        state = STATE.NONE;
        timerCount = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(state == STATE.EFFECT)
        {
            // Time.deltaTime is zero while Time.timeScale is 0, so the timer does not run during a
            // pause.
            timerCount += Time.deltaTime;
            // The check is strictly greater: with effectTimeSec 2 at 60 fps, the event fires on
            // the first frame past 2 s, about frame 121. Leaving EFFECT then stops further
            // counting.
            if(timerCount > effectTimeSec)
            {
                state = STATE.COMPLATE;
                onComplateEvent.OnNext(this);
            }
        }
    }
}
