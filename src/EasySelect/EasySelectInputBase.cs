/*
 * Base input handler that starts an interaction with the selector's current target on key down and
 * ends it on key up. While the key is pressed, any newly published target ends the running
 * interaction. A null target also cancels the press, and isPressCansel then blocks a new press
 * until the key is released.
 */
using UnityEngine;
using UniRx;

namespace EasySelect{
	public class EasySelectInputBase : MonoBehaviour {
		public bool inputEnabled = true;
		public EasySelectBase selector;
		public bool isPress;
		private bool isPressCansel;
		public SelectorObject currentTarget;

		private void Start(){
			isPress = false;
			isPressCansel = false;
			MessageBroker.Default.Receive<SelectorObject>().Where(x=>isPress).Subscribe(x=>{
				ResetCurrentTarget();
				if(x == null){
					isPress = false;
					isPressCansel = true;//対象から一時的になくなるとキャンセル扱いにする
				}
			}).AddTo(this.gameObject);
		}

		protected virtual void OnKeyDown(){
			if(selector.interactTarget != null && !isPressCansel){
				isPress = true;
				currentTarget = selector.interactTarget;
				currentTarget.InteractStart();
				currentTarget.InteractStateChange(true);
			}
		}

		protected virtual void OnKeyUp(){
			isPress = false;
			isPressCansel = false;
			ResetCurrentTarget();
		}

		public void ResetCurrentTarget(){
			if(currentTarget != null){
				currentTarget.InteractEnd();
				currentTarget.InteractStateChange(false);
			}
			currentTarget = null;
		}
	}
}
