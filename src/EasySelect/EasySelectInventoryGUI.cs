/*
 * Builds the on-screen inventory bar and keeps it in step with the inventory. On Start it creates
 * inventory.itemSlotMax slot views under slotRoot, with the cursor on slot 0, then redraws
 * whenever the UniRx MessageBroker publishes EasySelectInventoryItemValueChange. UpdateGUI copies
 * each entry of inventory.itemList into the slot view at the same index and sets the help text
 * from the selected item's input-help key. Hide and Show toggle the CanvasGroup, and hideMode
 * keeps the bar hidden.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace EasySelect
{
    public class EasySelectInventoryGUI : MonoBehaviour
    {
        public CanvasGroup view;
        public EasySelectInventoryCore inventory;

        public EasySelectInventoryGUISlot slotPrefab;
        public Transform slotRoot;

        public List<EasySelectInventoryGUISlot> slotIconList;

        public LocalizeText helpText;

        public bool hideMode = false;

        // Start is called before the first frame update
        void Start()
        {
            CreateIcons();

            // AddTo ties the subscription to this GameObject, so it is disposed when the object is
            // destroyed.
            MessageBroker.Default.Receive<EasySelectInventoryItemValueChange>().Subscribe(x => {
                UpdateGUI();
            }).AddTo(this.gameObject);

            if(hideMode)
            {
                Hide();
            }
        }

        private void CreateIcons()
        {
            slotIconList = new List<EasySelectInventoryGUISlot>();
            // The slot views are counted from itemSlotMax, and UpdateGUI indexes them by itemList
            // position, so itemList must not hold more entries than that.
            for (int i = 0; i < inventory.itemSlotMax; i++)
            {
                
                var _slot = Instantiate(slotPrefab.gameObject);
                var _slotComp = _slot.GetComponent<EasySelectInventoryGUISlot>();
                _slotComp.slotID = i;
                // Each new slot starts empty, since a value of 0 hides its icon and count.
                _slotComp.UpdateGUI(null, 0, false);
                _slot.transform.SetParent(slotRoot);
                // SetParent keeps world scale by default, so local scale is reset to 1 after
                // parenting under the UI root.
                _slot.transform.localScale = Vector3.one;
                slotIconList.Add(_slotComp);

                if(i== 0)
                {
                    _slotComp.UpdateSelect(true);
                }
                else
                {
                    _slotComp.UpdateSelect(false);
                }
            }
            
        }

        public void UpdateGUI()
        {

            for (int i = 0; i < inventory.itemList.Count; i++)
            {
                EasySelectInventoryItemValue _iconValue = inventory.itemList[i];
                EasySelectInventoryData _iconData = inventory.dataBase.GetItemData(_iconValue.itemID);
                // Example: with selectSlot 2, only the view at index 2 shows its cursor.
                bool _isSelect = false;
                if (inventory.selectSlot == i) //Select
                {
                    _isSelect = true;
                }
                slotIconList[i].UpdateGUI(_iconData, _iconValue.value, _isSelect);

            }  

            var _data = inventory.GetSelectSlotItemData();

            // helpText is optional. When it is set, it shows the selected item's input help, or it
            // is cleared when the selected slot has no item data.
            if(helpText!=null)
            {
                if (_data != null)
                {
                    helpText.Localize(_data.selectorData.inputHelpKey);
                }
                else
                {
                    helpText.Reset();
                }
            }
            
        }

        public void Hide()
        {
            view.alpha = 0;
            view.blocksRaycasts = false;
            view.interactable = false;
        }

        public void Show()
        {
            // While hideMode is on, Show returns at once, so the bar stays hidden.
            if(hideMode == true)
            {
                return;
            }

            view.alpha = 1;
            view.blocksRaycasts = true;
            view.interactable = true;
        }
    }
}
