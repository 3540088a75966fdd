/*
 * Draws one inventory slot: its icon, stack count and selection cursor. The bar view calls
 * UpdateGUI with the item data, count and selected flag. A click passes this slot's index to the
 * game's inventory input.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EasySelect
{
    public class EasySelectInventoryGUISlot: MonoBehaviour
    {
        public int slotID;
        public Image itemIcon; //イメージ
        public Text itemValueLabel; //持ち数（ラベル）
        public Image selectCursor; //カーソル（イメージ）

        // Start is called before the first frame update
        void Start()
        {

        }

        public void UpdateSelect(bool isSelect)
        {
            selectCursor.gameObject.SetActive(isSelect);
        }

        public void UpdateGUI(EasySelectInventoryData itemData, int itemValue, bool isSelect = false)
        {
            // A count of 0 means an empty slot: the icon and label are hidden and cleared.
            // itemData is not read in this case, so it may be null.
            if(itemValue == 0)
            {
                itemIcon.gameObject.SetActive(false);
                itemValueLabel.gameObject.SetActive(false);
                itemValueLabel.text = "";
                itemIcon.sprite = null;
            }
            else
            {
                itemIcon.gameObject.SetActive(true);
                itemValueLabel.gameObject.SetActive(true);
                // The number appears only for stacks above 1. For example, a count of 3 shows "3",
                // and a count of 1 shows only the icon.
                if (itemValue > 1)
                {
                    itemValueLabel.text = itemValue.ToString();
                }
                else
                {
                    itemValueLabel.text = "";
                }
                // A new Sprite is built only when the icon's texture changes; the icon must be
                // non-null whenever itemValue is not 0.
                if (itemIcon.sprite == null || itemIcon.sprite.texture != itemData.icon)
                {
                    // The sprite covers the whole texture, with its pivot at the bottom-left and
                    // 16 pixels per unit.
                    itemIcon.sprite = Sprite.Create(itemData.icon, new Rect(0, 0, itemData.icon.width, itemData.icon.height), Vector2.zero, 16f, 0, SpriteMeshType.FullRect);
                }
            }
            UpdateSelect(isSelect);
        }

        /// <summary>
        /// pointdown
        /// </summary>
        public void ClickEvent()
        {
            // slotID is the index the bar assigned when it created this view.
            GameManager.Instance.inventoryInput.SelectSlot(slotID);
        }
    }
}
