/*
 * Plays a scripted talk sequence. Init hides everything behind an opaque fade layer, ShowView
 * reveals the view and fades that layer out, and each ShowText call plays the next line from data.
 * The type-writer's start and complete events gate the scroll input, so the player can advance
 * only after a line has finished typing. Once every line has been shown, the next advance fires
 * onComplate and marks the sequence COMPLATE.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using DG.Tweening;
using EasySelect;

public class DokimemoManager : MonoBehaviour
{
    public enum STATE
    {
        HIDE,
        PLAY,
        COMPLATE,
    }
    public STATE currentState;

    public CanvasGroup dokimemoCanvas;
    public CanvasGroup fadeCanvas;
    public CanvasGroup talkGuiCanvas;
    public LocalizeText lessonLabel;
    public LocalizeText nameLabel;
    public UITextTypeWriter textLabel;
    public GameObject scrollIcon;
    public CanvasGroup charaImage;
    public AudioSource voiceSource;
    [SerializeField]
    public List<DokimemoTalkData> data;
    public float fadetime = 3f;
    public int talkCurrentID;
    public UnityEvent onComplate;

    public bool inputEnabled;
    public string scrollButtonKeyName;
    Rewired.Player _player;
    // Start is called before the first frame update
    void Start()
    {
        Init();
        _player = Rewired.ReInput.players.GetPlayer(0);
        // Input is switched off while a line types, then switched back on, together with the
        // scroll icon, when typing finishes.
        textLabel.onStartEvent.Subscribe(x =>
        {
            inputEnabled = false;
            scrollIcon.SetActive(false);
        }).AddTo(gameObject);
        textLabel.onComplateEvent.Subscribe(x =>
        {
            inputEnabled = true;
            scrollIcon.SetActive(true);
        }).AddTo(gameObject);
    }

    private void Update()
    {
        if (!inputEnabled)
        {
            return;
        }

        if (_player.GetButtonDown(scrollButtonKeyName))
        {
            ShowText();
        }
    }

    void Init()
    {
        talkCurrentID = 0;
        dokimemoCanvas.alpha = 0;
        dokimemoCanvas.blocksRaycasts = false;
        dokimemoCanvas.interactable = false;
        charaImage.alpha = 0;
        talkGuiCanvas.alpha = 0;
        // The fade layer starts fully opaque but does not block raycasts, so it only hides the
        // view visually.
        fadeCanvas.alpha = 1;
        fadeCanvas.blocksRaycasts = false;
        fadeCanvas.interactable = false;
        inputEnabled = false;
    }

    public void ShowView()
    {
        dokimemoCanvas.alpha = 1;
        dokimemoCanvas.blocksRaycasts = true;
        dokimemoCanvas.interactable = true;
        fadeCanvas.DOFade(0, fadetime).SetEase(Ease.Linear);
        currentState = STATE.PLAY;
    }

    public void FadeOut()
    {
        fadeCanvas.DOFade(1, fadetime).SetEase(Ease.Linear);
    }
    public void ShowText()
    {
        inputEnabled = false;
        scrollIcon.SetActive(false);
        talkGuiCanvas.alpha = 1;
        if (data.Count <= talkCurrentID && currentState == STATE.PLAY)
        {
            onComplate.Invoke();
            currentState = STATE.COMPLATE;
            return;
        }
        DokimemoTalkData dtd = data[talkCurrentID];
        if (dtd.showMakinaImage)
        {
            // The character image fades in over 1 s before the line is set. Input stays disabled
            // during the fade, so the index cannot advance twice.
            charaImage.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(() =>
            {
                SetTalkData(dtd);
            });
        }
        else
        {
            SetTalkData(dtd);
        }
    }

    void SetTalkData(DokimemoTalkData dtd)
    {
        // name and text are localization keys; the body is translated here and handed to the
        // type-writer, which is re-initialised before typing starts.
        nameLabel.Localize(dtd.name);
        textLabel.typeSpeedSec = dtd.telopSpeed;
        textLabel.bodyLabel.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(dtd.text);
        textLabel.Init();
        textLabel.StartType();
        // A line without voice stops any clip still playing from the previous line.
        if (dtd.voice != null)
        {
            voiceSource.clip = dtd.voice;
            voiceSource.Play();
        }
        else
        {
            voiceSource.clip = null;
            voiceSource.Stop();
        }

        // The index advances only when the line is actually set, which comes after any image fade.
        talkCurrentID++;
    }

}
