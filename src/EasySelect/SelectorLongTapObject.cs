/*
 * A hold-to-complete interaction: while isLongTap is set, Update drains longTapValue by gainValue
 * per second. InteractStart starts draining only while the meter has value left, optionally
 * locking player control and playing a sound. InteractEnd restores control, stops the sound, and
 * fires the completion event once, only if the meter is empty and the object is still enabled.
 * RecoveryValue refills the meter within 0 to longTapValueMax.
 */
using UnityEngine;
namespace EasySelect
{
    public class SelectorLongTapObject : SelectorObject
    {
        [Tooltip("作業の長さメモリ上限値")]
        public float longTapValueMax = 100.0f;
        [Tooltip("作業の残り時間、メモリ残量")]
        public float longTapValue = 100.0f;
        [Tooltip("作業スピード"),SerializeField]
        public float gainValue = 1.0f;
        [Tooltip("ロングタップした時プレイヤーの動作を止めておくかどうか")]
        public bool isControlInvalid = true;
        public bool isLongTap = false;
        public AudioSource se;
        void Start()
        {
            // Any inspector value is discarded, so the meter always starts full.
            longTapValue = longTapValueMax;
        }

        public override void InteractStart()
        {
            if (longTapValue > 0)
            {
                Debug.Log("ロングタップ");
                if (isControlInvalid)
                {
                    SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
                    if (se != null && !se.isPlaying)
                        se.Play();
                }
                isLongTap = true;
            }
            else
            {
                // An already-empty meter ends the interaction at once.
                longTapValue = 0;
                InteractEnd();
            }        
           
          
        }
        /// <summary>
        /// タップ終了後、メーターを回復させる関数
        /// </summary>
        /// <param name="val">回復速度</param>
        public void RecoveryValue(float val)
        {
            longTapValue += val;
            longTapValue = Mathf.Clamp(longTapValue, 0, longTapValueMax);
        }
        private void Update()
        {
            if (isLongTap)
            {
                // Example: with gainValue 1 and max 100, emptying takes 100 seconds of holding.
                longTapValue -= gainValue * Time.deltaTime;
                if(longTapValue <= 0)
                {
                    longTapValue = 0;
                    InteractEnd();
                }
            }
        }
        public override void InteractEnd()
        {
            Debug.Log("ロングタップ終了");
            // Control is restored even when isControlInvalid was false.
            SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlValid();
            if (se != null) 
            {                
                se.Stop();
            }
            if (longTapValue <= 0 && isEnabled)
            {
                onInteractComplateEvent.Invoke();
                // Clearing isEnabled keeps later ends from firing the event again.
                isEnabled = false;
            }
            isLongTap = false;
        }
    }
}
