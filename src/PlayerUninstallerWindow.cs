/*
 * Shows a brief popup each time a PlayerLife message with state DAMAGE arrives on
 * MessageBroker.Default. It writes the lost-life percentage with a file name from deleteData and
 * fills the gauge, then fades out after two seconds and calls Hide. The subscription is bound to
 * the gauge image's lifetime.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using UniRx.Triggers;
using System.Collections.Generic;

using UnityEngine.Events;

public class PlayerUninstallerWindow : MonoBehaviour {

	public CanvasGroup window;
	public Text titleLabel;
	public Text infoLabel;
	public Text progressLabel;
	public Image gaze;

	public string deletePath = @"C:\Users>GameFile>LoveLoveSchoolDays>";
	public List<PlayerUninstallerData> deleteData;

	public UnityEvent dmgEvent;

	public bool isShow;

	// Use this for initialization
	void Start () {

		Hide ();

		MessageBroker.Default.Receive<PlayerLife> ().Where (x=>x.state == PlayerLife.STATE.DAMAGE).Subscribe (x => {
			Show(x);
			dmgEvent.Invoke();
		}).
		AddTo (gaze);
		
	}

	public void UpdateGUI(PlayerLife life){
		// val is the percentage of life lost: full life gives 0 and zero life gives 100.
		var val = 100 - (life.lifeNow / life.lifeMax * 100);

		// The first entry whose range, min inclusive and max exclusive, contains val is used; with
		// no match the label shows only the percentage.
		var data = deleteData.Where (x => ((x.progressValueMin <= val) && (x.progressValueMax > val))).FirstOrDefault();
		if (data != null) {
			progressLabel.text = string.Format ("{0}{1}  {2}%", deletePath, data.deleteFileName, val);
		} else {
			progressLabel.text = string.Format ("{0}%", val);
		}

		gaze.fillAmount = 1 - life.lifeNow / life.lifeMax;
	}

	public void UpdateRecoverGUI(PlayerLife life){
		var val = 100 - (life.lifeNow / life.lifeMax * 100);

		progressLabel.text = string.Format ("{0} {1}%","Recover Data  " , val);

		gaze.fillAmount = 1 - life.lifeNow / life.lifeMax;
	}

	public void Show(PlayerLife life){
		isShow = true;

		// Stopping a pending fade from an earlier hit means each new hit restarts the two-second
		// display.
		window.DOKill (false);
		window.blocksRaycasts = false;
		window.interactable = true;
		window.alpha = 1;

		UpdateGUI (life);

		window.DOFade (0, 0.5f).SetDelay (2.0f).OnComplete(Hide);
	}

	public void Hide(){
		window.blocksRaycasts = false;
		window.interactable = false;
		window.alpha = 0;

		isShow = false;
	}
}

[System.Serializable]
public class PlayerUninstallerData{
	public float progressValueMin;
	public float progressValueMax;

	public string deleteFileName;
}
