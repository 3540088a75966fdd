/*
 * Selectable object that reacts to the item in the inventory's selected slot. When that item
 * matches targetItemData, the help shows possessionItemsData. Interacting then, depending on the
 * flags, removes the item, fires the completion event, resets the highlight and destroys this
 * object. Otherwise the help shows notPossessionItemsData and interacting fires
 * onInteractErrorEvent. The help is refreshed on Start and on every
 * EasySelectInventoryItemValueChange message.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Events;

namespace EasySelect
{
    public class SelectorIInventoryItemUseObject : SelectorObject
    {
        public SelectorObjectData notPossessionItemsData; //非所持時のヘルプ
        public SelectorObjectData possessionItemsData; //所持時のヘルプ

        public EasySelectInventoryData targetItemData; //判定するアイテム

        public bool deleteItem = true; //アイテムを消費するかどうか
        public bool autoEventRemove = true; //このオブジェクトを消すかどうか

        public bool autoResetHighLight = true;

        public UnityEvent onInteractErrorEvent; //使用不能時に呼ばれるイベント

        void Start()
        {
            onInteract = false; //リセットする
            MessageBroker.Default.Receive<EasySelectInventoryItemValueChange>().Subscribe(x => {
                UpdateMessageData();
            }).AddTo(this.gameObject);
            UpdateMessageData();
        }

        public override void InteractStart()
        {

            if(!this.onInteract)
            {
                if (CheckItem())
                {
                    if (deleteItem)
                    {
                        //アイテム処理
                        EasySelectInventoryCore.Instance.RemoveItemEvent(targetItemData.itemID);
                    }

                    onInteractComplateEvent.Invoke();
                    if (autoResetHighLight && highlightTarget != null)
                    {
                        // ForceReset is sent by name with DontRequireReceiver, so no error is
                        // raised when nothing on the target handles it.
                        highlightTarget.SendMessage("ForceReset", SendMessageOptions.DontRequireReceiver);
                    }

                    if (autoEventRemove)
                    {
                        GameObject.Destroy(this.gameObject);
                    }
                }
                else
                {
                    //non-use
                    onInteractErrorEvent.Invoke();
                }
            }
        }

        /// <summary>
        /// 個数が変動した時に表示を更新
        /// </summary>
        private void UpdateMessageData()
        {
            if (CheckItem())
            {
                //あり
                this.data = possessionItemsData.Clone();
            }
            else
            {

                //なし
                this.data = notPossessionItemsData.Clone();
            }
            // After swapping the data, UnsetHitTest moves the object far off for one frame and
            // then back.
            UnsetHitTest();
        }

        /// <summary>
        /// 指定のアイテムの所持状況をチェックする
        /// </summary>
        private bool CheckItem()
        {
            var slot = EasySelectInventoryCore.Instance.GetSelectSlotItem();
            // Only the selected slot counts, so holding the item in another slot returns false.
            // Example: if the selected slot holds ID 5 with value 1 and targetItemData.itemID is
            // 5, the result is true.
            if (slot != null && slot.itemID == targetItemData.itemID && slot.value > 0)
            {
                return true;
            }

            return false;
        }
    }
}
