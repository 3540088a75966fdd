using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using TMPro;
using UnityEditor;
#endif
using System;
using DialogueQuests;
using UniRx;
using EasySelect;

public class NPCTalkAnimEventSender : MonoBehaviour
{
    public enum TALK_STATE{
    NONE,
    START,
    END
    }

    public enum TARGET_TYPE{
    HUMAN,
    OBJECT
    }

    public TALK_STATE talkState;
    public TARGET_TYPE targetType;
    public NPCTalkAnimSetting npcAnim;
    public AnimationClip clip;

    public BlendShapeDataList shapeData;
    public bool isTweenShape=false;
    public bool isResetShape=true;

    public DialogueMessage message;

    [I2.Loc.TermsPopup("TALK")]
    public string messageKey;

    public string debugText;

    void Start()
    {
        UpdateLabel();
        
        MessageBroker.Default.Receive<LocalizeTextUpdate>().Subscribe(x => {
            
                UpdateLabel();

        }).AddTo(this.gameObject);
    }

    public void UpdateLabel(){
        message.text = EasySelectLangManagerBase.Instance.GetTranslation(messageKey);
    }

    public void PlayNPCAnim()
    {
        if(targetType==TARGET_TYPE.HUMAN){
        if (clip != null && npcAnim != null)
            {

                npcAnim.PlayAnim(clip);

            }

            if (shapeData!=null && npcAnim != null)
            {
                 npcAnim.skinUtil.SetBlendShape(shapeData.data,isResetShape,isTweenShape);
            }
        }

    }

    public void TextSync()
    {

       
        if (message.audio_clip!=null) return;

          if(targetType==TARGET_TYPE.HUMAN){
        var tSync = npcAnim.skinUtil.textSync;
        if (tSync != null)
            {
                tSync.wordsPerMinute = 50f;
                tSync.Stop();
                tSync.Say(message.text);
            }
          }
    }

    public void AutoSetup()
    {
        if (npcAnim == null)
        {
            var quest = this.gameObject.GetComponentInParent<NarrativeEvent>();
            if (quest != null)
            {
                npcAnim = quest.trigger_target.GetComponentInChildren<NPCTalkAnimSetting>();
            }
        }

        message = this.gameObject.GetComponent<DialogueMessage>();
    }

    public void StopVoice()
    {
        if (message.costomAudioSorce != null)
        {
            if (message.audio_clip != null)
            {
                message.costomAudioSorce.Stop();
            }
        }
    }

    

    public void StopEventUpdate(){



    }

    public void SetStopVoice(){
        var m = this.GetComponent<DialogueMessage>();
        
        
    }

    public void DebugText()
    {
         debugText = EasySelectLangManagerBase.Instance.GetTranslation(messageKey);
        message.text = debugText;

    }
}
