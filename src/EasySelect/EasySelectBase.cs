/*
 * Keeps the object nearest along a ray sensor as the current target, and its SelectorObject, if
 * any, as the interaction target. Start hooks the sensor's detect and lose events. Each detection
 * re-reads the nearest object and turns off the old target's highlight when the target changes. It
 * then highlights the new target and publishes it, or null, on the UniRx MessageBroker. Targets
 * flagged as not enabled are dropped both on detection and every frame in Update.
 */
using UnityEngine;
using SensorToolkit;
using UniRx;

namespace EasySelect{
	public class EasySelectBase : MonoBehaviour{
		public RaySensor raySensor;
		
		[SerializeField]
		private GameObject _currentTarget;
		[SerializeField]
		private SelectorObject _interactTarget;
		public EasySelectInputBase selectInput;

		private void Start(){
			raySensor.OnDetected.AddListener(DetectedEvent);
			raySensor.OnLostDetection.AddListener(DetectedClearEvent);
		}

		public void DetectedEvent(GameObject go, Sensor s){
			// Uses the nearest detected object, not the object that raised the event.
			_currentTarget = raySensor.DetectedObjectsOrderedByDistance[0];
			SelectorObject t = _currentTarget.GetComponent<SelectorObject>();
			// Highlight is cleared only when the target changes; an unchanged target is simply
			// highlighted again by SendDetectedEvent.
			if(_interactTarget != null && t != null && _interactTarget != t){
				SetHighLight(false);
			}
			if(t == null && _interactTarget != null){
				SetHighLight(false);
			}
			_interactTarget = t;
			if (_interactTarget != null && !_interactTarget.isEnabled) {
			    ResetTarget ();//入手して使用不可になった（アイテムの）場合の判定
			}
			SendDetectedEvent();
		}

		public void DetectedClearEvent(GameObject go, Sensor s){
			// Losing the current target while others are still detected moves the target to the
			// nearest one left; losing another object keeps it.
			if(raySensor.DetectedObjects.Count == 0){
				ResetTarget();
				SendDetectedEvent();
			}else if(go == _currentTarget){
				DetectedEvent(go, s);
			}
		}

		public SelectorObject interactTarget{
			get{
				return _interactTarget;
			}
		}

		private void SendDetectedEvent(){
			if(_interactTarget != null){
				SetHighLight(true);
			}
			// Null is published too, so listeners can clear their state when nothing is targeted.
			MessageBroker.Default.Publish<SelectorObject>(_interactTarget);
		}

		private void SetHighLight(bool val){
			if(_interactTarget != null && _interactTarget.highlightTarget != null){
				if(val){
					_interactTarget.highlightTarget.SendMessage("RaycastSetHighlight",SendMessageOptions.DontRequireReceiver);					
				}else{
					_interactTarget.highlightTarget.SendMessage("RaycastResetHighlight",SendMessageOptions.DontRequireReceiver);					
				}
			}
		}
		
		private void ResetTarget(){
			SetHighLight(false);
			_currentTarget = null;
			_interactTarget = null;
		}

		private void Update(){
			//LongTap時にカメラの向く方向が変わってしまって検知が外れてしまうことがあるため
			if (_interactTarget != null && !_interactTarget.isEnabled) {
			    ResetTarget ();//入手して使用不可になった（アイテムの）場合の判定
				SendDetectedEvent ();
			}
		}

	}
}
