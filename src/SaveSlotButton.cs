/*
 * Holds a save slot's UI elements and turns clicks on its Button into onClickEvent notifications
 * carrying the slot itself, so a listener knows which slot was chosen. Clicks are dropped while
 * buttonEnabled is false.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;

public class SaveSlotButton : MonoBehaviour
{
	public Image					mainImg;
	public Text						mainImgLabel;
	public Text						dayLabel;
	public Text						infoLabel;
	public GUIDeleteEffect			deleteEffect;

	public bool						buttonEnabled	= true;
	public Button					button;

	public Subject<SaveSlotButton>	onClickEvent	= new Subject<SaveSlotButton>();

	void Start ()
	{
		button
		.OnClickAsObservable()
		.Where(x => buttonEnabled)
		.Subscribe(x=> onClickEvent.OnNext(this))
		.AddTo(gameObject);
	}
}
