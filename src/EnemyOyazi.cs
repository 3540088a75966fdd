/*
 * Gives an enemy its hit feedback: sounds at its own position, a hit effect parented to a random
 * root, and a camera shake. CameraShake first snaps the virtual camera to resetTransform and kills
 * the earlier shake tween, so overlapping hits restart from the same centre instead of stacking
 * offsets.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine;

public class EnemyOyazi : MonoBehaviour
{
    
    public string dmgSE;

    public string dmgFinishSE;

    public Transform resetTransform;


    public GameObject hitEffectPrefab;
    
    public Transform[] hitEffectRoot;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public float twDulation = 0.2f;
    
    public float strength = 1f;
    
    public int tebure = 1;
    
    public int twRand = 90;
    
    public void DmgSE()
    {
        MasterAudio.PlaySound3DAtTransform(dmgSE, transform);
        
        CameraShake();
    }
    
    public void DmgFinish()
    {
        MasterAudio.PlaySound3DAtTransform(dmgFinishSE, transform);
    }

    public void CreateEffect()
    {
        var obj = Instantiate<GameObject>(hitEffectPrefab);
        obj.transform.parent = hitEffectRoot.RandomAt();
        // Zeroing the local position after parenting puts the effect exactly at the chosen root.
        obj.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// シェイクの処理
    /// </summary>
    private Tweener _camTween;

    public void CameraShake(float rate = 1f)
    {
        //中心地に変更
        SingletonMonoBehaviour<VirtualCamera>.Instance.virtualCamera.transform.position = resetTransform.position;

        if (_camTween != null)
        {
            _camTween.Kill();
        }

        // rate scales both duration and strength. For example, rate 2 with the defaults gives a
        // 0.4 s shake of strength 2, with tebure as vibrato and twRand as randomness.
        _camTween = SingletonMonoBehaviour<VirtualCamera>.Instance.virtualCamera.transform.DOShakePosition(twDulation * rate, strength*rate, tebure, twRand);
    }
}
