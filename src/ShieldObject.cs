/*
 * Reacts to the player colliding with the shield collider. Each hit replaces the previous hit
 * effect with a new one in front of and above the player and plays effectSE there through Master
 * Audio. It also enables the shield meshes. In EVENT mode it invokes initDamageEvent. After
 * ChangeDAMAGEMode it takes dmgValue from the player's life instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DarkTonic.MasterAudio;
using UniRx;
using UniRx.Triggers;

/// <summary>
/// Shieldオブジェクトの挙動
/// </summary>
public class ShieldObject : MonoBehaviour
{
    public MODE mode;
    public float dmgValue = 5;
    public Collider col;
    public GameObject effect;
    public string effectSE;
    public List<MeshRenderer> meshList;
    /// <summary>
    /// Holds the current hit effect so the next hit can destroy it.
    /// </summary>
    private GameObject tmpEffect;
    public UnityEvent initDamageEvent;

    public enum MODE
    {
        EVENT,   // イベントを呼ぶモード（初期状態）
        DAMAGE, // ダメージを与えるモード
    }

    void Start()
    {
        Vector3 hitPos = Vector3.zero;

        // AddTo ends the subscription when this GameObject is destroyed; only objects tagged
        // "Player" pass the filter.
        col.OnCollisionEnterAsObservable()
            .Where(x => x.gameObject.tag == "Player")
            .Subscribe(x =>
            {
                if (tmpEffect != null) Destroy(tmpEffect);

                hitPos = x.gameObject.transform.position;
                // Example: a player at (0,0,0) facing +Z gets the effect at (0,1.5,0.6).
                hitPos = hitPos + x.gameObject.transform.forward * .6f;
                hitPos.y +=1.5f;
                tmpEffect = Instantiate(effect);
                tmpEffect.transform.position = hitPos;

                MasterAudio.PlaySound3DAtTransform(effectSE,tmpEffect.transform);
                MeshVisible(true);

                if(mode == MODE.DAMAGE)SingletonMonoBehaviour<PlayerStateManager>.Instance.life.Damage(dmgValue);
                else initDamageEvent.Invoke();
            }).AddTo(this.gameObject);
    }

    /// <summary>
    /// ダメージを与えるモードに変更
    /// </summary>
    public void ChangeDAMAGEMode()
    {
        mode = MODE.DAMAGE;
    }

    public void MeshVisible(bool val)
    {
        for(int i=0;i<meshList.Count;i++)
        {
            // Null entries in meshList are skipped.
            if(meshList[i] != null)meshList[i].enabled = val;
        }
    }
}
