/*
 * Base class that calls OnChangeSchedule for every ScheduleManager published on the default
 * MessageBroker; subclasses that override Start must call base.Start.
 */
using UnityEngine;
using UniRx;

public class ScheduleChangeEventReceiver : MonoBehaviour {
	public virtual void Start()
	{	

		// スケジュール変更イベントを受け取り、処理を実行する
		MessageBroker.Default.Receive<ScheduleManager>()
			.Subscribe(x=>{



				OnChangeSchedule(x);

			}).AddTo(this.gameObject);
	}

	public virtual void OnChangeSchedule(ScheduleManager sm)
	{

	}

}
