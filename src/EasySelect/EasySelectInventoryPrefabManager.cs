/*
 * Keeps a spawned copy of the selected slot's item under itemRoot and reacts to inventory messages
 * on the MessageBroker. CREATE rebuilds the held object, DROP places it in the world at the
 * player, and THROW launches it with an impulse. USE runs its UseItemBase, and EVENT_USE detaches
 * and destroys it. While an item is held, its highlight and minimap icon are off, and dropping
 * brings them back. A separate message shows or hides the whole itemRoot.
 */
using Linq = System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UniRx;
using DG.Tweening;
using DunGen.DungeonCrawler;

namespace EasySelect{
	public class EasySelectInventoryPrefabManager : MonoBehaviour {
		public EasySelectInventoryCore inventory;
		public EasySelectInventoryInputBase input;
		public Transform player;
		public Transform itemRoot;
		public GameObject currentItem;
		public UnityEvent throwEvent;

		private void Start(){
			// Both subscriptions end when this GameObject is destroyed.
			MessageBroker.Default.Receive<EasySelectInventoryItemValueChange>().Subscribe(x=>{
				if(x.mode == EasySelectInventoryItemValueChange.MODE.CREATE){
					CreatePrefab();
				}else if(x.mode == EasySelectInventoryItemValueChange.MODE.DROP){
					DropItem();
				}else if(x.mode == EasySelectInventoryItemValueChange.MODE.THROW){
					ThrowItem();
					throwEvent.Invoke();
				}else if(x.mode == EasySelectInventoryItemValueChange.MODE.USE){
					UseItem();
				}else if(x.mode == EasySelectInventoryItemValueChange.MODE.EVENT_USE){
					EventUseItem();
				}
			}).AddTo(this.gameObject);
			MessageBroker.Default.Receive<EasySelectInventoryItemViewChange>().Subscribe(x=>{
				if(x.isShow){
					ShowItem();
				}else{
					HideItem();
				}
			}).AddTo(this.gameObject);
		}

		public void CreatePrefab(){
			// The previous held object is destroyed first; Unity carries out Destroy at the end of
			// the frame.
			RemovePrefab();
			if(!input.IsSelectSlotEmptyItem()){
				EasySelectInventoryItemValue current = inventory.GetSelectSlotItem();
				EasySelectInventoryData itemData = inventory.dataBase.GetItemData(current.itemID);
				currentItem = Object.Instantiate(itemData.prefab);
				// Copies the prefab's name so the instance lacks Unity's (Clone) suffix.
				currentItem.name = itemData.prefab.name;
				// Parented before the local pose is applied, so pos and rot are relative to
				// itemRoot.
				currentItem.transform.parent = itemRoot;
				currentItem.transform.localPosition = itemData.pos;
				currentItem.transform.localEulerAngles = itemData.rot;
				currentItem.transform.localScale = Vector3.one;
				HighLightTrigger itemHighLight = currentItem.GetComponent<HighLightTrigger>();
				if(itemHighLight != null){
					itemHighLight.SetEnabled(false);
				}
				MinimapIcon itemMinimapIcon = currentItem.GetComponentInChildren<MinimapIcon>();
				if(itemMinimapIcon != null){
					itemMinimapIcon.Hide();
				}
				var item = currentItem.GetComponent<SelectorInventoryItemObject>();
				// The GetComponent result is used without a null check, so every item prefab needs
				// this component.
				item.HandHavingModeChange(true);
			}
		}
		public void DropItem(){
			if(currentItem != null){
				currentItem.transform.parent = null;
				// Detached first, so the position and rotation below are world values at the
				// player.
				currentItem.transform.position = player.transform.position;
				currentItem.transform.eulerAngles = Vector3.zero;
				currentItem.transform.localScale = Vector3.one;
				HighLightTrigger itemHighLight = currentItem.GetComponent<HighLightTrigger>();
				if(itemHighLight != null){
					itemHighLight.SetEnabled(true);
				}
				MinimapIcon itemMinimapIcon = currentItem.GetComponentInChildren<MinimapIcon>();
				if(itemMinimapIcon != null){
					itemMinimapIcon.Show();
					// Items with a minimap icon take the player's facing instead of zero rotation.
					currentItem.transform.eulerAngles = player.transform.eulerAngles;
				}
				var item = currentItem.GetComponent<SelectorInventoryItemObject>();
				item.HandHavingModeChange(false);
				item.SetTriggerMode();
				// Cleared before CreatePrefab so its RemovePrefab cannot destroy the dropped
				// object.
				currentItem = null;
			}
			CreatePrefab();
		}

		public void ThrowItem(){
			if(currentItem != null){
				// The pose is reset relative to itemRoot before detaching, so the throw starts at
				// itemRoot, facing its forward direction.
				currentItem.transform.localPosition = Vector3.zero;
				currentItem.transform.localEulerAngles = Vector3.zero;
				currentItem.transform.parent = null;
				var item = currentItem.GetComponent<SelectorInventoryItemObject>();
				item.HandHavingModeChange(false);
				item.itemRig.useGravity = true;
				item.itemRig.isKinematic = false;
				// Applies an impulse of 6 along the item's forward axis after physics is turned
				// on.
				item.itemRig.AddForce(item.transform.forward*6,ForceMode.Impulse);
				SetDetectionObject();
				currentItem = null;
			}
			CreatePrefab();
		}

		public void UseItem(){
			if(currentItem != null){
				UseItemBase useItem = currentItem.GetComponent<UseItemBase>();
				if(useItem != null){
					useItem.Use();
				}
				// Only autoRemove items are detached, destroyed and replaced by the slot's current
				// item.
				if(useItem != null && useItem.autoRemove){
					currentItem.transform.parent = null;
					RemovePrefab();
					CreatePrefab();
				}
			}
		}

        //アイテムを消費するイベントアクションがあるもののみ（生成）
        public void EventUseItem()
        {
            if (currentItem != null)
            {
                currentItem.transform.parent = null;
                RemovePrefab();
            }
        }

        /// <summary>
        /// Turns on enemy-call and detection behaviour for a thrown item, each only if its
        /// component is present.
        /// </summary>
        private void SetDetectionObject(){
			DetectionEnemyCallObject callObject = currentItem.GetComponent<DetectionEnemyCallObject>();//投てき物はプレイヤーの敵感知情報を探知するように
			if(callObject != null){
				callObject.TimerSet();
			}

			DetectionObject detectionObject = currentItem.GetComponent<DetectionObject>();//投てき物は敵を検知するように
			if(detectionObject != null){
				detectionObject.isEnabled = true;
				detectionObject.SetItem();
			}
		}
		
    public void RemovePrefab()
    {
        if (currentItem != null)
        {
            Destroy(currentItem);
        }
    }



		public void ShowItem(){
			itemRoot.gameObject.SetActive(true);
		}
		public void HideItem(){
			itemRoot.gameObject.SetActive(false);
		}
	}

}
