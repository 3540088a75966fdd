/*
 * Plays one randomly chosen clip from an EnemyVoiceData set through the shape's AudioSource, shows
 * its translated subtitle and applies the set's blend shape. The Play methods differ only in which
 * set they pass and whether they defer to a clip that is already playing. An Update watcher clears
 * the subtitle once the source stops, but only while isPlayVoice is set. Requests are dropped
 * while the player is DEAD.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;

public class EnemyVoiceManager : SingletonMonoBehaviour<EnemyVoiceManager>
{
    public Text telopText;
    public BlendShapeUtil shape;

    public EnemyVoiceData atkData;
    public EnemyVoiceData atkMovieLetterData;
    public EnemyVoiceData atkMovieLetterEndData;
    public EnemyVoiceData atkFakeBugData;
    public EnemyVoiceData atkDownData;
    public EnemyVoiceData foundPlayerData;
    public EnemyVoiceData chaseData;
    public EnemyVoiceData chaseStaminaLowData;
    public EnemyVoiceData lostPlayerData;
    public EnemyVoiceData breadHitStartData;
    public EnemyVoiceData breadHitDownData;
    public EnemyVoiceData trapSetData;
    public EnemyVoiceData fakeEventData;
    public List<EnemyVoiceData> obsEventData;
    public EnemyVoiceData sensingEventData;
    public EnemyVoiceData photoEventData;
    public EnemyVoiceData presentEventData;
    public EnemyVoiceData[] sayoriEventData;
    public EnemyVoiceData[] yoshikiEventData;
    public EnemyVoiceData hideShowData;

    /// <summary>
    /// Raised only by PlayVoice; while true, each frame checks whether the source has stopped.
    /// </summary>
    public bool isPlayVoice;

    void Start()
    {
        telopText.text = string.Empty;
        // Clears the subtitle once the clip ends.
        this.UpdateAsObservable().Where(x=>isPlayVoice).Subscribe(x=>
        {
            if(!shape.audio.isPlaying)
            {
                isPlayVoice = false;
                telopText.text = string.Empty;
            }
        }).AddTo(this.gameObject);
    }

    public void PlayAttack()
    {
        PlayVoice(atkData);
    }

    public void PlayAttackMovieLetter()
    {
        PlayVoice(atkMovieLetterData);
    }

    public void PlayAttackFakeBug()
    {
        PlayVoice(atkFakeBugData);
    }

    public void PlayAttackMovieLetterEnd()
    {
        PlayVoice(atkMovieLetterEndData);
    }

    public void PlayAtkDown()
    {
        PlayVoice(atkDownData);
    }

    public void PlayFound()
    {
        Debug.Log("プレイヤー発見時のボイス再生");
        // Skips the found voice while any clip of hideShowData is playing, so the appearance line
        // is not cut off.
        if(EnemyVoiceDataPlayCheck(hideShowData)){
            Debug.Log("隠れた場所から登場するボイス再生中なのでキャンセル");
            return;    
        }
        PlayVoice(foundPlayerData);
    }

    public void PlayChase()
    {
        // The chase, stamina-low and lost voices are dropped when any clip is already playing,
        // whereas most other Play methods stop the current clip instead.
        if(!shape.audio.isPlaying)
        {
            PlayVoice(chaseData);
        }
    }

    public void PlayChaseStaminaLow()
    {
        if (!shape.audio.isPlaying)
        {
            PlayVoice(chaseStaminaLowData);
        }
    }

    public void PlayLost()
    {
        if (!shape.audio.isPlaying)
        {
            PlayVoice(lostPlayerData);
        }
    }

    /// <summary>
    /// Same set as PlayLost but with no isPlaying guard, so it cuts off whatever is playing.
    /// </summary>
    public void PlayLostCanselVoice()
    {
        PlayVoice(lostPlayerData);
    }

    public void PlayBreadHit()
    {
        PlayVoice(breadHitStartData);
    }

    public void PlayBreadHitDown()
    {
        PlayVoice(breadHitDownData);
    }

    public void PlaySetTrap()
    {
        PlayVoice(trapSetData);
    }

    public void HideShow()
    {
        Debug.Log("隠れた場所から登場するボイス！！");
        PlayVoice(hideShowData);
    }

    public void PlayFakeEvent()
    {
        PlayVoice(fakeEventData);
    }

    public void PlayOBSVoice(int val)
    {
        // val indexes obsEventData directly; an out-of-range value throws
        // ArgumentOutOfRangeException.
        PlayVoice(obsEventData[val]);
    }

    public void PlayPhotoVoice()
    {
        PlayVoice(photoEventData);
    }

    public void PlayPresentVoice()
    {
        PlayVoice(presentEventData);
    }

    public void PlaySayoriVoice(int index)
    {
        // An index outside sayoriEventData throws IndexOutOfRangeException; the bridge passes 0
        // and 1.
        PlayVoice(sayoriEventData[index]);
    }

    public void PlayYoshikiVoice(int index)
    {
        PlayVoice(yoshikiEventData[index]);
    }

    /// <summary>
    /// True while any clip of the set plays.
    /// </summary>
    public bool IsPlayOBSVoice(int val)
    {
        if(EnemyVoiceDataPlayCheck(obsEventData[val]))
        {
            return true;
        }

        return false;
    }

    public bool EnemyVoiceDataPlayCheck(EnemyVoiceData v)
    {
        bool res = false;
        // Matches by clip name against the clip currently assigned, so another clip with the same
        // name also counts; it returns false when the source is stopped or the set has no clips.
        for (int i = 0; i < v.voiceData.Count; i++)
        {
            if (shape.audio.isPlaying)
            {
                Debug.Log(shape.audio.clip.name + "=" + v.voiceData[i].clip.name);
                if (shape.audio.clip.name == v.voiceData[i].clip.name)
                {
                    res = true;
                    break;
                }
            }
        }
        return res;
    }

    public void SensingEvent()
    {
        PlayVoice(sensingEventData);
    }

    public void ResetShape()
    {
        shape.ResetBlendShape();
    }

    public void PlayVoice(EnemyVoiceData d)
    {
        // Returns before anything else, so the blend shape is left unchanged too.
        if(SingletonMonoBehaviour<PlayerStateManager>.Instance.state == PlayerStateManager.PLAYER_STATE.DEAD)
        {
            return;
        }

        Debug.Log(shape.audio.clip);
        // Stops the playing clip and clears its subtitle first, so the new line and text replace
        // the old ones.
        if (shape.audio.isPlaying)
        {
            shape.audio.Stop();
            telopText.text = string.Empty;        
        }
        // A null or empty clip list leaves the source silent, but the blend shape below is still
        // applied.
        if (d.voiceData != null && d.voiceData.Count > 0)
        {
            var tmpVoiceData = d.voiceData.RandomAt();

            // spatialBlend 1 makes the voice fully 3D, heard from the source's position.
            shape.audio.spatialBlend = 1f;
            shape.audio.clip = tmpVoiceData.clip;

            shape.audio.Play();
            isPlayVoice = true;
            // Subtitle text comes from the entry's textKey through the language manager.
            telopText.text = SingletonMonoBehaviour<EasySelect.EasySelectLangManagerBase>.Instance.GetTranslation(tmpVoiceData.textKey);
            Debug.Log(shape.audio.clip);
        }

        // A set without shapeData resets the blend shapes.
        if(d.shapeData == null)
        {
            shape.ResetBlendShape();
        } else{
            shape.SetBlendShape(d.shapeData.data, true, false);
        }

    }
}
