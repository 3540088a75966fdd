/*
 * Drives the selection HUD from the SelectorObject values published on the MessageBroker. Each
 * message is stored and drawn: long-tap objects show a progress gauge and a name, and other
 * objects show only a localized name. The reticle switches between the object's custom texture and
 * the default one, and a null message resets everything. For long-tap objects, Update redraws the
 * gauge every frame until the next reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace EasySelect{
	public class EasySelectGUI : MonoBehaviour {
		public EasySelectBase selector;
		public EasySelectLangManagerBase lang;
		public LocalizeText nameLabel;
		public Image reticleImage;
		public Texture2D defaultReticle;
		private bool isCustomReticle;
		public CanvasGroup longtapCanvas;
		public Image longtapValueImg;
		public Text longtapValueText;
		private bool isUpdateCheckObject;
		private SelectorObject tmpSelectorObject;

		private void Start(){
			ResetGUI();
			MessageBroker.Default.Receive<SelectorObject>().Subscribe(x=>{
				tmpSelectorObject = x;
				if(x is SelectorLongTapObject){
					isUpdateCheckObject = true;
				}
				UpdateGUI();
			}).AddTo(this.gameObject);
		}

		private void UpdateGUI(){
			if(tmpSelectorObject != null){
				if(tmpSelectorObject is SelectorLongTapObject ){
					UpdateLongTapObjectGUI((SelectorLongTapObject)tmpSelectorObject);
					longtapCanvas.alpha = 0.6f;
				}else{
					nameLabel.Localize(tmpSelectorObject.data.nameKey);
					longtapCanvas.alpha = 0f;
				}
				if(tmpSelectorObject.data.useCustomReticle){
					isCustomReticle = true;
					SetReticle(tmpSelectorObject.data.customReticle);
				}else{
					isCustomReticle = false;
					SetReticle(defaultReticle);
				}
			}else{
				ResetGUI();
			}
		}

		private void UpdateLongTapObjectGUI(SelectorLongTapObject lto){
			// The gauge shows the remaining amount, floored: max 100 and value 37.4 give 62, a
			// fill of 0.62 and the text 62%.
			float val = Mathf.Floor(lto.longTapValueMax - lto.longTapValue);
			longtapValueImg.fillAmount = val / lto.longTapValueMax;
			longtapValueText.text = val.ToString() + "%";
			nameLabel.label.text = nameLabel.Localize(lto.data.nameKey);
		}

		private void ResetGUI(){
			longtapCanvas.alpha = 0f;
			longtapCanvas.blocksRaycasts = false;
			longtapCanvas.interactable = false;
			nameLabel.Reset();
			// Rebuilds the reticle only when a custom one is showing, so repeated resets skip
			// sprite creation.
			if(isCustomReticle){
				isCustomReticle = false;


				SetReticle(defaultReticle);
			}
			tmpSelectorObject = null;
			isUpdateCheckObject = false;
		}
		
		private void SetReticle(Texture2D tex){
			// Builds a new sprite over the whole texture, with its pivot at the bottom-left
			// corner, at 16 pixels per unit.
			reticleImage.sprite = Sprite.Create(tex,new Rect(0,0,tex.width, tex.height), new Vector2(0,0),16);			
		}
		
		void Update(){
			if(isUpdateCheckObject && tmpSelectorObject != null && tmpSelectorObject is SelectorLongTapObject){
				UpdateLongTapObjectGUI((SelectorLongTapObject)tmpSelectorObject);
			}
		}

	}
}
