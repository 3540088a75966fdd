/*
 * Button for one fast-travel destination: SetData stores the room and localizes its title, and a
 * click runs the room's FastTravel, then tells the FastTravelView singleton that travel is
 * complete.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using EasySelect;

public class FastTravelButton : MonoBehaviour {
	public LocalizeText titleLabel;
	public Button ftVutton;

	public DungenRoomName data;

	// Use this for initialization
	void Start () {
		ftVutton.OnClickAsObservable ()
			.Subscribe (x => {
				FastTravel();
			}).AddTo(this.gameObject);

	}

	public void FastTravel()
	{
		data.FastTravel();
		SingletonMonoBehaviour<FastTravelView>.Instance.FastTravelComplate();
	}

	public void SetData(DungenRoomName d)
	{
		data = d;

		titleLabel.Localize (data.roomNameKey);
	}
}
