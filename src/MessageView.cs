/*
 * Plays a paged message box as a singleton. Show clones the given MessageViewData and types out
 * each page's translated text, one character per textSpeed frames, playing the page's audio clip
 * if there is one. The Rewired button named by nextPageKey then advances to the next page. After
 * the last page it hides the box, raises onComplate and enters IDLE_TIME. After idleTime seconds
 * in IDLE_TIME the state returns to HIDE, and only then does Show accept new data.
 */
using EasySelect;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using UnityEngine.Events;
using DG.Tweening;

public class MessageView : SingletonMonoBehaviour<MessageView> {
	public CanvasGroup view;
	public LocalizeText text;
	public AudioSource audioSource;
	public Button nextButton;

	public int textSpeedDefault = 1;

	public int textSpeed = 1;
	public string nextPageKey = "Enter";

	public MessageViewData currentData;
	public enum TEXT_STATE{
		NONE,
		PLAY,
		NEXTPAGE,
		COMPLATE
	}
	public TEXT_STATE textState;

	public enum STATE{
		HIDE,
		SHOW,
		IDLE_TIME
	}
	public STATE state;

	public Subject<MessageView> onComplate = new Subject<MessageView> ();

	Rewired.Player _player;

	public float idleTime;
	float idleTimeCount;

	public UnityEvent messageStartEvent;
	public UnityEvent messageComplateEvent;

	public UnityEvent onShowEvent;
	public UnityEvent onNextEvent;

	// Use this for initialization
	void Start () {
		_player = Rewired.ReInput.players.GetPlayer (0);

		Reset ();

		this.UpdateAsObservable ().Where (x => textState == TEXT_STATE.NEXTPAGE).Where (x => _player.GetButtonDown (nextPageKey)).Subscribe (x => {
			audioSource.Stop();

			ShowText();
			onNextEvent.Invoke();

		}).AddTo (this.gameObject);


		this.UpdateAsObservable ().Where (x => textState == TEXT_STATE.COMPLATE).Where (x => _player.GetButtonDown (nextPageKey)).Where (x => state == STATE.SHOW).Subscribe (x => {
			audioSource.Stop();

			Hide ();
			onComplate.OnNext (this);

			state = STATE.IDLE_TIME;

			messageComplateEvent.Invoke();

		}).AddTo (this.gameObject);

		this.UpdateAsObservable ().Where (x => state == STATE.IDLE_TIME).Subscribe (x => {
			idleTimeCount += Time.deltaTime;
			if(idleTimeCount >= idleTime){
				state = STATE.HIDE;
			}
		}).AddTo (this.gameObject);
	}

	public void Reset(){
		state = STATE.HIDE;
		textState = TEXT_STATE.NONE;
		idleTimeCount = 0;
		text.Reset ();
		nextButton.gameObject.SetActive (false);
		Hide ();
	}

	public void Show(MessageViewData data){
		// SHOW and the IDLE_TIME cooldown both rank above HIDE, so any call before the box is
		// fully free is ignored.
		if (state > STATE.HIDE) {
			return;
		}
		state = STATE.SHOW;

		view.alpha = 1;
		view.blocksRaycasts = true;

		currentData = data.Clone ();
		currentData.currentPoint = 0;

		idleTimeCount = 0;

		text.Reset ();
		ShowText();

		onShowEvent.Invoke ();
		messageStartEvent.Invoke ();
	}

	void ShowText(){
		nextButton.gameObject.SetActive (false);

		textState = TEXT_STATE.PLAY;
		text.key = currentData.messageList [currentData.currentPoint].messageKey;

		if (currentData.messageList [currentData.currentPoint].clip != null) {
			audioSource.clip = currentData.messageList [currentData.currentPoint].clip;
			audioSource.Play ();

		} else {
			audioSource.Stop ();
		}

		string allStr = EasySelectLangManagerBase.Instance.GetTranslation (text.key);

		int cnt = 0;
		// Take(Length + 1) emits Length + 1 times, showing prefixes of 0 through Length
		// characters. A 3-character page at textSpeed 1 takes 4 frames, then the completion
		// handler runs.
		Observable.IntervalFrame(textSpeed).Take (allStr.Length + 1).Subscribe(x => {
			text.label.text = allStr.Substring(0, cnt);
			cnt++;
		}, () => {
			nextButton.gameObject.SetActive (true);

			// currentPoint advances here, so with 2 pages the first page ends in NEXTPAGE and the
			// second in COMPLATE.
			currentData.currentPoint++;
			if (currentData.messageList.Count > currentData.currentPoint) {
				textState = TEXT_STATE.NEXTPAGE;
			} else {
				textState = TEXT_STATE.COMPLATE;
			}

		}).AddTo(this.gameObject);
	}

	public void Hide(){
		view.alpha = 0;
		view.blocksRaycasts = false;
	}

}
