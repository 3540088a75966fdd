/*
 * Sets up and tears down an NPC for a conversation. Start initialises every talk trigger.
 * TalkStart moves the camera and audio listener to the NPC's camera point, applies or resets the
 * theme colour and exits all triggers. For HUMAN targets it also stops blinking and the look
 * animator. TalkEnd restores the camera and listener, brings human face and animation back to
 * default, and re-arms the triggers 50 frames later. SetSkinUtil, GetTalkComponent and GetTriggers
 * fill in the references the other methods use, so they must run before a conversation starts.
 */
using UnityEngine;
using Animancer;
using UniRx;
using FIMSpace.FLook;
using EasySelect;

/// <summary>
/// NPC会話シーケンス用のアニメーション設定オブジェクト
/// カスタム実装
/// </summary>
public class NPCTalkAnimSetting : MonoBehaviour {

    //種別
    public NPCTalkAnimEventSender.TARGET_TYPE targetType;
    //アニメータ
    public AnimancerComponent anim;
    //デフォルトアニメ
    public AnimationClip defaultAnim;
    //口パク・瞬きシェイプ
    public BlendShapeUtil skinUtil;
    //カメラポイント
    public Transform cameraPoint;
    //会話トリガー
    public EasySelect.SelectorObject[] talkTriggers;
    //自動目線
    public FLookAnimator flook;
    //会話中フラグ
    bool isTalking = false;

    //テーマカラー
    public bool useThemeColor = false;
    //テーマカラー
    public Color themeColor;
    //仮想カメラの利用
    public bool useVirtualCamera = true;

    private void Start() {
        isTalking = false;


        //talkTriggers初期化
        for (int i = 0; i < talkTriggers.Length; i++) {
            EasySelect.SelectorObject trigger = talkTriggers[i];
            // Each trigger is initialised once here, before any conversation can exit or reset it.
            trigger.Init();
        }
    }

    /// <summary>
    /// バインディングオブジェクトのセット
    /// </summary>
    /// <param name="bsu"></param>
    public void SetSkinUtil(BlendShapeUtil bsu) {
        skinUtil = bsu;

        //toriggerの子オブジェクトが持つSelectorItemプロパティのAudioSourceに、skinUtilのAudiuSourceをセットする
        for (int i = 0; i < talkTriggers.Length; i++) {
            EasySelect.SelectorObject so = talkTriggers[i];
            if (so != null) {
                // The true argument also collects messages on inactive children, so dialogue
                // branches that start hidden still get the audio source.
                DialogueQuests.DialogueMessage[] msgs = so.gameObject.GetComponentsInChildren<DialogueQuests.DialogueMessage>(true);
                for (int j = 0; j < msgs.Length; j++) {
                    // Only messages that have a clip are redirected to the NPC's own AudioSource;
                    // messages without a clip keep whatever source they had.
                    if (msgs[j].audio_clip != null) {
                        msgs[j].costomAudioSorce = skinUtil.audio;
                    }
                }
            }
        }   
    }


    /// <summary>
    /// 会話スタート
    /// </summary>
    public void TalkStart() {
        isTalking = true;

        //カメラポイントの保持
        if (useVirtualCamera) {
            // The camera moves to the talk point first; the listener is switched afterwards,
            // because ChangeVirtualCamera itself turns the main listener back on.
            SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeVirtualCamera(cameraPoint);
            SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeVirtualAudioListener();
        }

        //テーマカラーの変更
        if (useThemeColor) {
            // Without a theme colour the default is applied, so the previous NPC's colour does not
            // carry over into this talk.
            SingletonMonoBehaviour<ThemeColorManager>.Instance.ChangeThemeColor(themeColor);

        } else {
            SingletonMonoBehaviour<ThemeColorManager>.Instance.ResetThemeColor();
        }

        //トリガー無効化
        for (int i = 0; i < talkTriggers.Length; i++) {
            if (talkTriggers[i] != null) {
                // Exiting the triggers stops the player from starting the same conversation again
                // while it is running.
                talkTriggers[i].ExitTrigger();
            }
        }

        //キャラクターにトークモーションを設定
        if (targetType == NPCTalkAnimEventSender.TARGET_TYPE.HUMAN) {
            // Blinking and the look animator are turned off only for HUMAN targets.
            skinUtil.BlinkEnabled(false);   //瞬きの無効化
            // The look animator is switched off only for HUMAN targets, but TalkEnd switches it on
            // for every target type.
            if (flook != null) {
                flook.enabled = false;          //視線
            }
        }
    }

    /// <summary>
    /// 会話エンド
    /// </summary>
    public void TalkEnd() {
        //トリガーの再有効化
        Observable.Return(0).DelayFrame(50, FrameCountType.Update).Take(1).Subscribe(x => {
            for (int i = 0; i < talkTriggers.Length; i++) {
                if (talkTriggers[i] != null) {
                    talkTriggers[i].ResetTrigger();
                }
            }
        }).AddTo(this.gameObject);


        //カメラポイントの復元
        SingletonMonoBehaviour<VirtualCamera>.Instance.ResetAudioListener();
        // The camera is reset even when useVirtualCamera is false, using ResetCamera's defaults:
        // no transform copy and the cursor hidden.
        SingletonMonoBehaviour<VirtualCamera>.Instance.ResetCamera();

        //キャラクターにトークモーションを設定
        if (targetType == NPCTalkAnimEventSender.TARGET_TYPE.HUMAN) {
            // The blend shapes are cleared before blinking resumes, so the face starts again from
            // neutral.
            skinUtil.ResetBlendShape();
            skinUtil.BlinkEnabled(true);

            PlayAnim(defaultAnim);  //デフォルトアニメに戻す
        }


        // The flag is written here and in TalkStart only; nothing in this class reads it.
        isTalking = false;
        if (flook != null) {
            flook.enabled = true;
        }
    }
    /// <summary>
    /// トリガーに設定したテキストを参照したアニメーションを再生する
    /// </summary>
    public void PlayAnim(AnimationClip clip) {
        if (targetType == NPCTalkAnimEventSender.TARGET_TYPE.HUMAN) {
            // Playing a clip that is already running is skipped, so repeated calls do not restart
            // it. Any other clip cross-fades in over 0.2 seconds. Non-HUMAN targets ignore the
            // call.
            if (anim.IsPlayingClip(clip) == false) {
                anim.Play(clip, 0.2f);
            } else {
                //再生を触らない
            }
        }
    }

    /// <summary>
    /// デフォルトアニメーションに戻す
    /// </summary>
    public void ResetAnim() {
        if (targetType == NPCTalkAnimEventSender.TARGET_TYPE.HUMAN) {
            // Same rule as PlayAnim, fixed to the default clip.
            if (anim.IsPlayingClip(defaultAnim) == false) {
                anim.Play(defaultAnim, 0.2f);
            } else {
                //再生を触らない
            }
        }
    }



    /// <summary>
    /// NPC会話時に使用するコンポーネントを参照
    /// </summary>
    public void GetTalkComponent() {
        // Fills the animation fields from this object's own components; a SimpleAnimancerPlay must
        // be present or the next lines throw.
        anim = gameObject.GetComponent<AnimancerComponent>();

        SimpleAnimancerPlay spl = gameObject.GetComponent<SimpleAnimancerPlay>();
        defaultAnim = spl.baseClip;
        flook = gameObject.GetComponent<FLookAnimator>();
    }

    public void GetTriggers(Transform root) {
        // Replaces the whole trigger list, inactive children included. Any audio wiring done by
        // SetSkinUtil has to be repeated for the new list.
        this.talkTriggers = root.GetComponentsInChildren<EasySelect.SelectorObject>(true);
    }
}
