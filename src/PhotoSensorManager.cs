/*
 * Takes a photo. Shot flashes a light, pulses a ray sensor and treats the nearest detected object
 * as the subject. An enemy subject gets a random pose clip in eventData; eventData is enabled and
 * passed to it, a photo voice plays and onEnemyShot is raised, but only if its
 * EnemyDetectionTriggerEvent child reports an executable state. A subject without EnemyBase but
 * with PhotoSubjectBase gets OnShot instead.
 */
using DG.Tweening;
using SensorToolkit;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class PhotoSensorManager : SingletonMonoBehaviour<PhotoSensorManager>
{

    public RaySensor raySensor;

    public DetectionObject eventData;
    
    public AnimationClip[] photoPoseList;

    public Light flashEffect;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Shot()
    {
        //フラッシュの演出
        flashEffect.intensity = 10000;

        flashEffect.DOIntensity(0, 0.5f);

        // Pulsing makes the sensor scan now, so the distance-ordered list read below reflects this
        // shot.
        raySensor.Pulse();

        //取ったゴーストの処理

        if (raySensor.DetectedObjectsOrderedByDistance.Count > 0)
        {
            _currentTarget = raySensor.DetectedObjectsOrderedByDistance[0];
        }
        else
        {
            _currentTarget = null;
        }

        // The EnemyBase test comes first, so an object carrying both components is handled as an
        // enemy and never gets OnShot.
        if (_currentTarget != null && _currentTarget.GetComponent<EnemyBase>() != null)
        {
            //アニメーションをランダムに取る
            eventData.clip = photoPoseList.RandomAt();
            
            Debug.Log("エネミーが被写体になりました");
            
            var comp = _currentTarget.GetComponentInChildren<EnemyDetectionTriggerEvent>();
            
            Debug.Log("edte="+comp);
            Debug.Log("edte="+(comp != null && comp.IsStateExecutableEvent()));
            

            // When this test fails, eventData.clip has already been changed, but nothing else
            // happens.
            if (comp != null && comp.IsStateExecutableEvent())
            {
                Debug.Log("イベントを実行するよ");
            
                eventData.enabled = true;
                
                comp.PhotoShotEvent(eventData);

                //6巡回中の被写体ゴーストの台詞
                SingletonMonoBehaviour<EnemyVoiceManager>.Instance.PlayPhotoVoice();
                
                onEnemyShot.Invoke();
            }
        }
        else if (_currentTarget != null && _currentTarget.GetComponent<PhotoSubjectBase>() != null)
        {
            Debug.Log("生存しているNPCが被写体になりました");
            _currentTarget.GetComponent<PhotoSubjectBase>().OnShot();
        }
    }

    /// <summary>
    /// Serialized for inspection; it holds the last subject, or null when nothing was detected.
    /// </summary>
    [SerializeField]
    private GameObject _currentTarget;

    public UnityEvent onEnemyShot;
}
