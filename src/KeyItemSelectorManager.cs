/*
 * Picks one item to keep among this object's child props and destroys the rest. Start collects the
 * child GlobalProp and SelectorInventoryItemObject components. SelectItem shuffles the inventory
 * items and offers each non-isBotu one to KeyItemRandomSetManager. The first accepted item's ID is
 * the prop group that DeleteObject spares.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DunGen;
using EasySelect;

public class KeyItemSelectorManager : MonoBehaviour
{
    public List<GlobalProp> items;
    public List<SelectorInventoryItemObject> inventoryItems;

    public bool isChoice = false;

    // Start is called before the first frame update
    void Start()
    {
        GetItems();
    }

    void GetItems() {
        items = gameObject.transform.GetComponentsInChildren<GlobalProp>().ToList();
        inventoryItems = gameObject.transform.GetComponentsInChildren<SelectorInventoryItemObject>().ToList();
    }

    public void SelectItem() {
        // A successful pick sets isChoice, so later calls do nothing. A failed pick leaves it
        // false.
        if (isChoice) return; 
        
        bool isSelectItem = false;

        var newList = inventoryItems.Shuffle();
        for(int i = 0; i < newList.Count; i++) {
            var data = newList[i];
            if (data != null) {
                if (!data.itemData.isBotu) {
                    if (UpdateCreateItem(data.itemData)) {
                        isSelectItem = true;
                        break;
                    }
                }
            }
        }

        if (!isSelectItem) {
            // When no item is accepted, DeleteObject is given a fixed ID, and every prop whose
            // PropGroupID differs from it is destroyed.
            DeleteObject(99999999);
        }
    }

    bool UpdateCreateItem(EasySelectInventoryData itemData) {
        bool result = false;

        bool isCreate = KeyItemRandomSetManager.Instance.IsCreateItem(itemData.itemID);
        int createCount = KeyItemRandomSetManager.Instance.GetCreateCount(itemData.itemID);
        bool isLoopMode = KeyItemRandomSetManager.Instance.IsLoopCreateMode();
        // Before loop mode, an item qualifies only if it is not yet placed this round. In loop
        // mode, it qualifies while its total count is below createLimit. Example: with createLimit
        // 2, a createCount of 1 is accepted and a count of 2 is refused.
        if (!isLoopMode && isCreate == false ) {
            DeleteObject(itemData.itemID);
            KeyItemRandomSetManager.Instance.UpdateCreateItem(itemData.itemID);
            result = true;   
            //見つかったら選択処理は終了とする(確率が高いものは当然何度も選択されます。)
            isChoice = true;
        }else if(isLoopMode && itemData.createLimit > createCount) {
            DeleteObject(itemData.itemID);
            KeyItemRandomSetManager.Instance.UpdateCreateItem(itemData.itemID);
            result = true;
            //見つかったら選択処理は終了とする(確率が高いものは当然何度も選択されます。)
            isChoice = true;
        }
        return result;
    }

    private void DeleteObject(int notDeleteTarget) {
        for (int i = 0; i < items.Count; i++) {
            // PropGroupID is compared directly with itemID, so a kept prop's group ID must equal
            // its item's ID.
            if (items[i].PropGroupID != notDeleteTarget) {
                UnityUtil.Destroy(items[i].gameObject);
            }
        }
    }
}
