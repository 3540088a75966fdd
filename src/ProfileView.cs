/*
 * Shows a paged profile card as a singleton. Each ProfileData in profileList fills the labels with
 * translated text, the raw birthday and bwh strings and a portrait. When avatarMaker is set, it
 * also builds and animates an avatar. Show always opens at the first entry, and the next and
 * previous buttons step through the list with wrap-around. With isDeadMode on, entries flagged
 * isDead get a "(DELETE)" suffix on the name.
 */
using System.Collections.Generic;
using UnityEngine;
using EasySelect;
using UniRx;
using UnityEngine.UI;
using UnityEngine.Events;

public class ProfileView : SingletonMonoBehaviour<ProfileView> {
	public CanvasGroup view;

	public Text nameLabel;
	public Text koukandoLabel;
	public Text birthdayLabel;
	public Text seizaLabel;
	public Text bloodLabel;
	public Text bwhLabel;
	public Text clubLabel;
	public Text infoLabel;
	public Text presentLabel;

	public Image portrait;

	public Button nextButton;
	public Button prevButton;

	public List<ProfileData> profileList;

	public bool isShow;
	public int currentPoint;

	public AvatarMaker avatarMaker;

	public ProfileData currentData;

	public UnityEvent onShowEvent;
	public UnityEvent onCloseEvent;

	public bool isDeadMode;

	// Use this for initialization
	void Start () {
		isShow = false;
		currentPoint = 0;
		// The card is filled from the first entry before hiding, so profileList must hold at least
		// one entry.
		UpdateProfile (profileList [currentPoint]);
		Hide ();

		nextButton.OnClickAsObservable().Subscribe(x => 
			ChangeProfile(true)).AddTo (this.gameObject);

		prevButton.OnClickAsObservable().Subscribe(x => 
			ChangeProfile(false)).AddTo (this.gameObject);
	}

	/// <summary>
	/// With 3 entries, next from index 2 goes to 0 and previous from 0 goes to 2.
	/// </summary>
	public void ChangeProfile(bool isNext){
		if (isNext) {
			currentPoint++;

			//リストの最後の要素ならリストの最初に戻る
			if (currentPoint > (profileList.Count - 1)) {
				currentPoint = 0;
			}

		} else {
			currentPoint--;

			//リストの最初の要素ならリストの最後に戻る
			if (currentPoint == -1) {
				currentPoint = profileList.Count - 1;
			}
		}


		UpdateProfile (profileList[currentPoint]);
	}

	public void UpdateProfile(ProfileData d){
		// The translated first-name text is followed directly by the last-name text, with no
		// separator.
		var fullName = EasySelectLangManagerBase.Instance.GetTranslation(d.firstNameKey) + EasySelectLangManagerBase.Instance.GetTranslation(d.LastNameKey);
		nameLabel.text = fullName;

		if(isDeadMode && d.isDead){
			nameLabel.text = fullName + "(DELETE)";
		}

		koukandoLabel.text = EasySelectLangManagerBase.Instance.GetTranslation (d.koukando);

		birthdayLabel.text = d.birthday;
		seizaLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.signKey);
		bloodLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.bloodKey);
		bwhLabel.text = d.bwh;
		clubLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.clubKey);

		infoLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.infoKey);
		presentLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.presentKey);

		portrait.sprite = d.portrait;
		currentData = d;

		if (avatarMaker != null) {
			avatarMaker.CreateAvater (currentData);
			avatarMaker.PlayProfileAnim (currentData);
		}
	}

	public void Show(){
		view.blocksRaycasts = true;
		view.interactable = true;
		view.alpha = 1;
		isShow = true;
		currentPoint = 0;
		UpdateProfile (profileList [currentPoint]);

		onShowEvent.Invoke ();
	}

	public void Hide(){
		if (avatarMaker != null) {
			avatarMaker.StopProfileAnim ();
		}

		view.blocksRaycasts = false;
		view.interactable = false;
		view.alpha = 0;
		isShow = false;

		// Start calls Hide, so onCloseEvent also fires once at startup.
		onCloseEvent.Invoke ();
	}
}
