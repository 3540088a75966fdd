/*
 * Shows a single document panel over the game. UpdateText fills it from a DocumentData and logs
 * the read; Show reveals it, switches input to the Event map and freezes time; Hide reverses all
 * of that. Text must be filled before Show, because Hide clears both text fields. A close press is
 * ignored for 30 frames after opening, so the input that opened the panel cannot also close it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UniRx;
using EasySelect;

public class DocumentManager : SingletonMonoBehaviour<DocumentManager>
{
    public Canvas canvas;
    public CanvasGroup cg;
    public Text titleText;
    public Text documentText;
    public bool isShow;
    public Rewired.Player _player;
    public UnityEvent onShowEvent;
    public UnityEvent onCloseEvent;
    private bool inputLock;
    public string closeButtonKey = "Enter";

    private void Start()
    {
        if (_player == null)
        {
            _player = Rewired.ReInput.players.GetPlayer(0);
        }
        // Fires whenever isShow becomes true and clears inputLock 30 frames later; frames keep
        // advancing while Time.timeScale is 0.
        this.ObserveEveryValueChanged(x => isShow)
            .Where(x => x == true)
            .DelayFrame(30)
            .Subscribe(x =>
            {
                inputLock = false;
            }).AddTo(gameObject);
    }

    private void Update()
    {
        if(isShow && !inputLock)
        {
            // The check uses button-up rather than button-down, so the panel closes on the release
            // of a press.
            if (_player.GetButtonUp(closeButtonKey))
            {
                Hide();
            }
        }
    }

    public void UpdateText(DocumentData dd)
    {
        titleText.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(dd.titleTextKey);
        documentText.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(dd.infoTextKey);
        if (DocumentLogManager.Instance != null)
        {
            DocumentLogManager.Instance.UpdateList(dd);
        }
    }

    public void Show()
    {
        if (isShow)
        {
            return;
        }
        inputLock = true;
        cg.alpha = 1;
        cg.blocksRaycasts = true;
        cg.interactable = true;
        // A sort order of 100 draws the panel above canvases with lower orders; Hide sets it back
        // to 0.
        canvas.sortingOrder = 100;
        isShow = true;
        onShowEvent.Invoke();
        GameManager.Instance.SetControllMapEvent();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Passing false leaves Time.timeScale at 0 instead of restoring it to 1.
    /// </summary>
    public void Hide(bool setTimeScale = true)
    {
        if (!isShow)
        {
            return;
        }
        titleText.text = documentText.text = string.Empty;
        cg.alpha = 0;
        cg.blocksRaycasts = false;
        cg.interactable = false;
        canvas.sortingOrder = 0;
        isShow = false;
        onCloseEvent.Invoke();
        GameManager.Instance.SetControllMapDefault();
        if (setTimeScale)
        {
            Time.timeScale = 1;
        }
    }
}
