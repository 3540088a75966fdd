/*
 * Drives the save and load slot screen as a small state machine. Slot clicks are taken only in
 * SELECT; they move to CONFIRM and open the save or load confirm window. Each answer either
 * returns to SELECT or goes on to the next step. In SAVE and GAME mode, a confirmed save shows a
 * completion window whose OK updates the chosen slot's labels and image, and GAME mode then plays
 * a save-deletion sequence. LOST blocks further Show calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using EasySelect;

public class SaveDataView : SingletonMonoBehaviour<SaveDataView>
{
	public CanvasGroup				view;
	public List<SaveSlotButton>		buttons;
	public Button					backButton;
	public ConfirmWindow			confirm;
	public ConfirmWindow			confirmLoad;
	public ConfirmWindow			confirmSaveComplate;
	[I2.Loc.TermsPopup]
	public string					updateTextKey;
	public Sprite					updateImg;
	public SaveDeleteMessageView	saveDeleteView;
	public MessageViewBridge		msgBridge;

	public GameObject				titleSave;
	public GameObject				titleLoad;

	public MODE						mode;
	public STATE					state;

	public UnityEvent				onShowEvent;
	public UnityEvent				onSaveDeleteEvent;
	public UnityEvent				onCloseEvent;
	public UnityEvent				onLoadComplate;


	public enum MODE
	{
		SAVE,
		LOAD,
		GAME = 10,
	}


	public enum STATE
	{
		SELECT,
		CONFIRM,
		EVENT = 10,
		LOST = 100,
	}

	void Start()
	{
		// Shared by all the slot subscriptions below; it is set on a slot click and read when the
		// completion window reports OK.
		SaveSlotButton 	targetButton	= null;

		if (mode == MODE.LOAD)
		{
			titleLoad.SetActive(true);
			titleSave.SetActive(false);
		}
		else
		{
			titleLoad.SetActive(false);
			titleSave.SetActive(true);
		}


		for (int i=0; i<buttons.Count; i++)
		{
			// 日付を手動でセット
			if (i != 0)
			{
				// Slot 0 shows yesterday's date in yyyy/MM/dd form, and the other slots show
				// SaveData followed by their index.
				buttons[i].dayLabel.text	= "SaveData" + i;

			}
			else
			{
				System.DateTime date		= System.DateTime.Now;
				buttons[i].dayLabel.text	= date.AddDays(-1).ToString("yyyy/MM/dd");
			}

            // ロードモードの場合、1番のみ活釈->1番以外は不活性
            if (mode == MODE.LOAD && i != 0)
            {
                // Both flags are cleared: buttonEnabled stops SaveSlotButton from forwarding
                // clicks, and interactable disables the UI button itself.
                buttons[i].buttonEnabled	= false;
                buttons[i].button.interactable = false;
            }

			// Clicks are ignored unless state is SELECT, so clicking again while a confirm window
			// is open does nothing.
			buttons[i]
			.onClickEvent
			.Where(x => state == STATE.SELECT)
			.Subscribe(x =>
			{
				targetButton = x;
				state = STATE.CONFIRM;

				if (mode == MODE.SAVE || mode == MODE.GAME)
				{
					confirm.Show();
				}
				else if (mode == MODE.LOAD)
				{
					confirmLoad.Show();
				}
			})
			.AddTo(gameObject);
		}

		// 上書き確認
		if (confirm != null)
		{
			confirm
			.onButtonClick
			.Subscribe(x =>
			{
				// YES keeps state at CONFIRM until the completion window's OK; only NO returns to
				// SELECT.
				if (x.buttonStae == ConfirmWindow.BUTTON_STATE.YES)
				{
					confirmSaveComplate.Show();
				}
				else if (x.buttonStae == ConfirmWindow.BUTTON_STATE.NO)
				{
					Debug.Log("キャンセルした");
					state = STATE.SELECT;
				}
			})
			.AddTo(gameObject);
		}

		// ロード
		if (confirmLoad != null)
		{
			confirmLoad
			.onButtonClick
			.Subscribe(x =>
			{
				if (x.buttonStae == ConfirmWindow.BUTTON_STATE.YES)
				{
					// A confirmed load leaves state at CONFIRM and hands off to onLoadComplate
					// listeners.
					onLoadComplate.Invoke();
				}
				else if (x.buttonStae == ConfirmWindow.BUTTON_STATE.NO)
				{
					Debug.Log("キャンセルした");
					state = STATE.SELECT;
				}
			})
			.AddTo(gameObject);
		}

		// 保存終わり
		confirmSaveComplate
		.onButtonClick
		.Subscribe(x =>
		{
			if (x.buttonStae == ConfirmWindow.BUTTON_STATE.OK)
			{
				// Returning to SELECT lets slots and the back button take clicks again. The chosen
				// slot then shows today's date, the text localized from updateTextKey, and
				// updateImg.
				state = STATE.SELECT;

				// データ情報を反映
				System.DateTime date				= System.DateTime.Now;
				targetButton.dayLabel.text			= date.ToString("yyyy/MM/dd");

				var locTxt							= targetButton.infoLabel.GetComponent<LocalizeText>();
				locTxt.key							= updateTextKey;
				locTxt.Localize();

				targetButton.mainImg.sprite			= updateImg;
				targetButton.mainImgLabel.text		= string.Empty;

				if (mode == MODE.GAME)
				{
					// In GAME mode the save is followed by the deletion sequence, which sets state
					// to EVENT.
					DeleteSaveEffect();
				}
			}
		})
		.AddTo(gameObject);

		// セーブウインドウを閉じる
		backButton
		.OnClickAsObservable()
		.Where(x => state == STATE.SELECT)
		.Subscribe(x =>
		{
			Hide();
		})
		.AddTo(gameObject);
	}

	private void DeleteSaveEffect()
	{
		// EVENT is not SELECT, so slot clicks and the back button are ignored while the message
		// plays.
		state = STATE.EVENT;
		saveDeleteView.Show();
		// The slots are wiped three seconds after the message finishes typing.
		saveDeleteView.typeText
		.onComplateEvent
		.Delay(TimeSpan.FromSeconds(3.0f))
		.Subscribe(x =>
		{
			DeleteSaveSlot();
		})
		.AddTo(gameObject);
	}

	private void DeleteSaveSlot()
	{
		// セーブデータ削除
		onSaveDeleteEvent.Invoke();

		// Every slot is disabled both ways and starts its delete effect. Only slot 0's completion
		// is watched, once, to send the bridge message.
		for (int i=0; i<buttons.Count; i++)
		{
			buttons[i].buttonEnabled		= false;
			buttons[i].button.interactable	= false;
			buttons[i].deleteEffect.ShowEffect();
		}

		buttons[0]
		.deleteEffect
		.effectComplateEvent
		.Take(1)
		.Subscribe(x =>
		{
			msgBridge.Send();
		})
		.AddTo(gameObject);
	}

	public void Show()
	{
		// After Lost, the screen can no longer be reopened.
		if (state == STATE.LOST)
		{
			return;
		}

		state						= STATE.SELECT;
		view.blocksRaycasts			= true;
		view.interactable			= true;
		view.alpha					= 1f;
		onShowEvent.Invoke();
	}

	public void Hide()
	{
		// State is left unchanged here; the next Show resets it to SELECT.
		view.blocksRaycasts			= false;
		view.interactable			= false;
		view.alpha					= 0f;
		onCloseEvent.Invoke();
	}

	// ゲームを強制終了してセーブだけ出来る状態にする
	public void Lost()
	{
		view.blocksRaycasts			= false;
		view.interactable			= false;
		view.alpha					= 0f;

		// Unlike Hide, this also hides the cursor, and it sets LOST only after onCloseEvent
		// listeners have run.
		PlayerStateManager.Instance.CursorVisible(false);

		onCloseEvent.Invoke();
		state						= STATE.LOST;
	}

	public void GetButtons()
	{
		// Collects the SaveSlotButton components under this object in hierarchy order and renames
		// them Slot_0, Slot_1 and so on to match their list index.
		buttons							= gameObject.GetComponentsInChildren<SaveSlotButton>().ToList();
		for (int i=0; i<buttons.Count; i++)
		{
			buttons[i].gameObject.name	= "Slot_" + i.ToString();
		}
	}
}
