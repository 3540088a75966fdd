/*
 * Input-facing inventory actions: moving the selected slot with wraparound, and throwing, using or
 * dropping the selected item. Each action changes EasySelectInventoryCore and then publishes an
 * event, which the prefab manager handles to swap or release the object in hand.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UniRx;

namespace EasySelect{
	public class EasySelectInventoryInputBase : MonoBehaviour {
		public bool inputEnabled = true;
		public EasySelectInventoryCore inventory;
		public UnityEvent onDropEvent;//アイテム消滅イベント

		private void Start(){
		}
		public void SelectSlot(){
			inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.CREATE,null);
		}

		/// <summary>
		/// Wraps past the last slot: with 10 slots, 9 becomes 0.
		/// </summary>
		public void NextSlot(){
			inventory.selectSlot++;
			if(inventory.itemSlotMax <= inventory.selectSlot){
				inventory.selectSlot = 0;
			}
			inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.CREATE,null);
		}

		/// <summary>
		/// Wraps below zero: with 10 slots, 0 becomes 9.
		/// </summary>
		public void PrevSlot(){
			inventory.selectSlot--;
			if(0 > inventory.selectSlot){
				inventory.selectSlot = inventory.itemSlotMax - 1;
			}
			inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.CREATE,null);
		}

		/// <summary>
		/// Any out-of-range value falls back to 0, so with 10 slots both -3 and 12 select slot 0.
		/// </summary>
		public void SelectSlot(int val){
			inventory.selectSlot = val;
			if(0 > inventory.selectSlot){
				inventory.selectSlot = 0;
			}else
			if(inventory.itemSlotMax <= inventory.selectSlot){
				inventory.selectSlot = 0;
			}
			inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.CREATE,null);
		}

		public void ThrowItem(){
			if(!IsSelectSlotEmptyItem() && CurrentItemIsThrowAction()){
				// Removed without its own event; the single THROW event that follows makes the
				// held object get released rather than only rebuilt.
				inventory.RemoveItem(inventory.GetSelectSlotItem().itemID, false);
				inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.THROW,null);
			}
		}

		public void UseItem(){
			if(!IsSelectSlotEmptyItem() && CurrentItemIsUseAction()){
				inventory.RemoveItem(inventory.GetSelectSlotItem().itemID, false);
				inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.USE,null);
			}
		}

		public void DropItem(){
			if(SingletonMonoBehaviour<FastTravelView>.Instance != null && SingletonMonoBehaviour<FastTravelView>.Instance.isShow) return;//高速移動中はドロップ不可
			if(!IsSelectSlotEmptyItem()){
				ConsoleProDebug.Clear();
				// The definition is read before removal, because the slot may be freed and its ID
				// set to EMPTY_ID.
				EasySelectInventoryData invData = inventory.dataBase.GetItemData(inventory.GetSelectSlotItem().itemID);
				inventory.RemoveItem(inventory.GetSelectSlotItem().itemID, false, isDropItem:true);
				inventory.SendEvent(EasySelectInventoryItemValueChange.MODE.DROP,invData);
				onDropEvent.Invoke();
			}
		}

		public bool CurrentItemIsThrowAction(){
			bool res = false;
			if(!IsSelectSlotEmptyItem()){
				// Looks the definition up again on every call.
				res = inventory.dataBase.GetItemData(inventory.GetSelectSlotItem().itemID).isThrowItem;
			}
			return res;
		}

		public bool CurrentItemIsUseAction(){
			bool res = false;
			if(!IsSelectSlotEmptyItem()){
				res = inventory.dataBase.GetItemData(inventory.GetSelectSlotItem().itemID).isUseItem;
			}
			return res;
		}

		public bool IsSelectSlotEmptyItem(){
			if(inventory.GetSelectSlotItem().itemID != EasySelectInventoryCore.EMPTY_ID) return false;
			return true;
		}

    }
}
