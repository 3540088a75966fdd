/*
 * Holds a fixed number of slots, each pairing an item ID with a count, with EMPTY_ID marking a
 * free slot. Items are added up to the database's maxValue, one slot per ID, and removed one at a
 * time. A slot whose count reaches zero is freed again. Changes are published as
 * EasySelectInventoryItemValueChange on the MessageBroker, which the prefab manager uses to
 * rebuild the held object. Awake builds the slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

namespace EasySelect{
	public class EasySelectInventoryCore : MonoBehaviour {
		/// <summary>
		/// CheckEmptySlot writes this value into any slot whose count is zero.
		/// </summary>
		public const int EMPTY_ID = -1;//空白
		/// <summary>
		/// CheckEmptySlot loops up to this value, so itemList must hold at least this many slots;
		/// call CreateSlot after changing it.
		/// </summary>
		public int itemSlotMax = 10;//最大アイテム数
		
		public EasySelectInventoryDataBase dataBase;
		public EasySelectInventoryPrefabManager prefabManager;//アイテムマネージャ

		public int selectSlot;
		public List<EasySelectInventoryItemValue> itemList;

		private static EasySelectInventoryCore instance;

		void Awake(){
			CreateSlot();
		}

		/// <summary>
		/// Replaces every slot, discarding held items, and selects the first slot.
		/// </summary>
		public void CreateSlot(){
			itemList = new List<EasySelectInventoryItemValue>();
			for(int i=0;i<itemSlotMax;i++){
				EasySelectInventoryItemValue tmpVal = new EasySelectInventoryItemValue();
				itemList.Add(tmpVal);
			}
			selectSlot = 0;
		}

		/// <summary>
		/// True when the item is defined, its count is under maxValue, and it is either already
		/// held or a free slot exists; with maxValue 3 and 3 held it is false.
		/// </summary>
		public bool HasAddItem(int itemID){
			bool res = false;
			EasySelectInventoryData nowItem = dataBase.GetItemData(itemID);
			if(nowItem != null && nowItem.maxValue > GetItemValue(itemID)){
				res = true;
			}
			if(!HasItem(itemID) && !HasItem(EMPTY_ID)){//アイテムがない＆空きがない場合
				res = false;
			}
			return res;
		}
		
		/// <summary>
		/// Claims a free slot at count 0 if needed, then adds getValue capped at maxValue: held 2,
		/// max 3 and getValue 5 end at 3. A CREATE event follows so the held object is rebuilt.
		/// </summary>
		public void AddItem(int itemID,int getValue = 1){
			if(HasAddItem(itemID)){
				AddNotPossessedItem(itemID);
				EasySelectInventoryData data = dataBase.GetItemData(itemID);
				EasySelectInventoryItemValue nowItem = itemList.Where(x=>x.itemID == itemID).FirstOrDefault();
				if(nowItem != null){
					nowItem.value = Mathf.Min(nowItem.value + getValue, data.maxValue);
					SendEvent(EasySelectInventoryItemValueChange.MODE.CREATE,data);
				}
			}
			DebugItemValue(itemID);
		}

		/// <summary>
		/// Does nothing when the item is not held; infinite items keep their count unless dropped.
		/// </summary>
		public void RemoveItem(int itemID,bool hasSendEvent=true, bool isDropItem=false){
			if(GetItemValue(itemID) <= 0) return;
			EasySelectInventoryData data = dataBase.GetItemData(itemID);
			if (!data.isInfinite || isDropItem) {//無限アイテムを地面にドロップせず、捨てた場合は消えるように
				itemList.Where (x => x.itemID == itemID).FirstOrDefault ().value--;
				CheckEmptySlot ();
				DebugItemValue (itemID);
				if (hasSendEvent) {
					SendEvent (EasySelectInventoryItemValueChange.MODE.USE, data);
				}
            }
        }

        //アイテムを消費するイベントアクションがないもののみ
        public void RemoveItemEvent(int itemID, bool hasSendEvent = true)
        {
            if (GetItemValue(itemID) <= 0) return;
            EasySelectInventoryData data = dataBase.GetItemData(itemID);
            itemList.Where(x => x.itemID == itemID).FirstOrDefault().value--;
            CheckEmptySlot();
            DebugItemValue(itemID);
            if (hasSendEvent)
            {
                SendEvent(EasySelectInventoryItemValueChange.MODE.EVENT_USE, data);
            }
            prefabManager.CreatePrefab();
        }

        //アイテムを消費するイベントアクションがあるもののみ(情報のみ)
        public void UseItem(int itemID, bool hasSendEvent = true)
        {
            // Same steps as RemoveItemEvent, but publishes USE.
            if (GetItemValue(itemID) <= 0) return;
            EasySelectInventoryData data = dataBase.GetItemData(itemID);
            itemList.Where(x => x.itemID == itemID).FirstOrDefault().value--;
            CheckEmptySlot();
            DebugItemValue(itemID);
            if (hasSendEvent)
            {
                SendEvent(EasySelectInventoryItemValueChange.MODE.USE, data);
            }
            prefabManager.CreatePrefab();
        }

        public EasySelectInventoryItemValue GetSelectSlotItem(){
			// Returns null when the selection index lies outside the list.
			if(itemList == null || selectSlot < 0 || itemList.Count <= selectSlot) return null;
			return itemList[selectSlot];
		}

		public EasySelectInventoryData GetSelectSlotItemData(){
			if(itemList == null || selectSlot < 0 || itemList.Count <= selectSlot) return null;
			return dataBase.GetItemData(itemList[selectSlot].itemID);
		}

		private void CheckEmptySlot(){
			for(int i=0;i<itemSlotMax;i++){
				if(itemList[i].value == 0){
					itemList[i].itemID = EMPTY_ID;
                }
            }
		}

		public int GetItemValue(int itemID){
			int res = 0;
			if(!HasItem(itemID)){
				res = 0;
			}else{
				res = itemList.Where(x=>x.itemID == itemID).FirstOrDefault().value;
			}
			return res;
		}

		private void DebugItemValue(int itemID){
		}

		private void AddNotPossessedItem(int itemID){//アイテムが所持されていない場合所持判定を追加する
			if(!HasItem(itemID) && HasItem(EMPTY_ID)){
				// Reuses the first free slot and resets its count to 0, so AddItem's addition
				// starts from zero.
				EasySelectInventoryItemValue data = itemList.Where(x=>x.itemID == EMPTY_ID).FirstOrDefault();
				data.itemID = itemID;
				data.value = 0;
			}
		}

		public bool HasItem(int itemID){
			return itemList.Any(x=>x.itemID == itemID);
		}

		public static EasySelectInventoryCore Instance{
			get{
				// Found once by scene search and then cached; with several instances, the one
				// found first is used.
				if( null == instance ){
					instance = (EasySelectInventoryCore)FindObjectOfType(typeof(EasySelectInventoryCore));
				}
				return instance;
			}
		}

		public void SendEvent(EasySelectInventoryItemValueChange.MODE mode=EasySelectInventoryItemValueChange.MODE.CREATE,EasySelectInventoryData itemData=null){
			EasySelectInventoryItemValueChange ev = new EasySelectInventoryItemValueChange();
			ev.inventory = this;
			ev.mode = mode;
			ev.itemData = itemData;
			MessageBroker.Default.Publish<EasySelectInventoryItemValueChange>(ev);							
		}
	}

}
