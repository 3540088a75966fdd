/*
 * Tracks which random-placement items from the inventory database have been placed, and how many
 * times. Init builds one CreateItemData for each random-set item not flagged isBotu.
 * UpdateCreateItem marks an item placed and counts it. Once every entry is placed, it clears the
 * placed flags and turns loop mode on for good. Query methods report placement per item, the
 * cumulative counts and the loop state. IsCreateKeyItem reports whether all required key items are
 * placed and caches a true result.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using EasySelect;

public class KeyItemRandomSetManager : SingletonMonoBehaviour<KeyItemRandomSetManager>
{
    public EasySelectInventoryDataBase itemData;

    public List<CreateItemData> createDataList;

    private bool isComplate = false;

    private bool isKeyItemCreateComplate = false;

    // Use this for initialization
    void Start () {
        Init();
    }

    /// <summary>
    /// Rebuilds the list from scratch, dropping all counts. Names are translated here, so
    /// EasySelectInventoryCore and the language manager instances must already exist.
    /// </summary>
    public void Init() {
        createDataList = new List<CreateItemData>();
        for(int i = 0; i < itemData.dataList.Count; i++) {
            EasySelectInventoryData idata = itemData.dataList[i];
            if (idata.isRandomSetItem) {
                if (idata.isBotu) continue; 

                SelectorObjectData obj = EasySelectInventoryCore.Instance.dataBase.GetItemData(idata.itemID).selectorData;
                CreateItemData cData = new CreateItemData();
                cData.itenID = idata.itemID;
                cData.itemName = EasySelect.EasySelectLangManagerBase.Instance.GetTranslation(obj.nameKey);
                cData.isCreate = false;

                createDataList.Add(cData);
            }
        }
    }

    // アイテム設置数を更新
    public void UpdateCreateItem(int itemID) {
        // An unknown ID changes nothing here, but it still triggers the all-placed check below.
        CreateItemData data = createDataList.Where(x => x.itenID == itemID).FirstOrDefault();
        if(data != null) {
            data.isCreate = true;
            data.createCnt++;
        }

        // Example: with three entries, placing the third distinct item leaves no unplaced entry,
        // so every flag resets and loop mode starts, while createCnt values are kept. An empty
        // list also passes this check on any call.
        if(createDataList.Where(x => x.isCreate == false).Count() == 0) {
            Debug.Log("すべて配置したのでリセットします");
            for(int i = 0; i < createDataList.Count; i++) {
                createDataList[i].isCreate = false;
            }

            // Once set, isComplate stays true; Init does not clear it.
            isComplate = true;
        }
    }

    // 指定IDのアイテムAsset取得
    public EasySelectInventoryData GetItemData(int itemID) {
        // Searches this component's own asset list, not the core database that the other lookups
        // use.
        return (from x in itemData.dataList where x.itemID == itemID select x).FirstOrDefault();
    }

    // 指定IDのアイテムの配置数取得
    public int GetCreateCount(int itemID) {
        CreateItemData data = createDataList.Where(x => x.itenID == itemID).FirstOrDefault();
        if (data != null) {
            return data.createCnt;
        }
        return 0;
    }

    // ゲームスタートに必須なアイテムがすべてセットできているか取得
    public bool IsCreateKeyItem() {
        // A true result is cached, so later loop resets of the placed flags cannot make this
        // return false again.
        if (isKeyItemCreateComplate) return true;

        bool isCreateComplate = true;
        // Only key items that are random-set and not isBotu must be placed. If there are none, the
        // result is true.
        var result = (from x in itemData.dataList where x.isKeyItem && !x.isBotu && x.isRandomSetItem select x).ToList();
        for (int i=0;i<result.Count;i++){
            EasySelectInventoryData data = result[i];
            if(!IsCreateItem(data.itemID)) {
                isCreateComplate = false;
                break;
            }
        }

        if (isCreateComplate) {
            isKeyItemCreateComplate = true;
        }

        return isCreateComplate;
    }

    // 指定IDのアイテムがキーアイテムか取得
    public bool IsKeyItem(int itemID) {
        var itemData = EasySelectInventoryCore.Instance.dataBase.GetItemData(itemID);
        if(itemData == null) {
            return false;
        }

        return itemData.isKeyItem;
    }

    // 指定IDのアイテムが設置されているかチェック
    public bool IsCreateItem(int itemID) {
        // An item missing from the core database falls through to the list lookup.
        EasySelectInventoryData item = EasySelectInventoryCore.Instance.dataBase.GetItemData(itemID);
        if (item != null) {
            // ボツは設置チェックしない
            if (item.isBotu) return true;
        }

        // This checks the per-round flag, so after a loop reset it returns false until the item is
        // placed again.
        var result = (from x in createDataList where x.itenID == itemID && x.isCreate == true select x).FirstOrDefault();
        if(result == null) {
            return false;
        }

        return true;
    }

    // アイテムの名前と設置数をDebug.LogOutput
    public void DebugItemCreateCheck() {
        // The summary uses createCnt, which survives loop resets, unlike isCreate.
        if(createDataList.Where(x => x.createCnt == 0).Count() == 0) {
            Debug.Log("すべてのアイテムを設置済みです");
        }else {
            Debug.Log("すべてのアイテムを設置できていません");
        }

        for(int i = 0;i < createDataList.Count; i++) {
            CreateItemData data = createDataList[i];
            if(data.createCnt > 0) {
                if (IsKeyItem(data.itenID)) {
                    Debug.Log("[KEY ITEM]" + data.itenID + ":" + data.itemName + "=" + data.createCnt);
                } else {
                    Debug.Log("[NOMAL ITEM]" + data.itenID + ":" + data.itemName + "=" + data.createCnt);
                }
            }else {
                Debug.Log("[ITEM ID(Not Set)]" + data.itemName + "=" + data.createCnt);
            }
        }
    }

    // 周回可能数をすべて温泉に設置し終えたか取得
    public bool IsLoopCreateMode() {
        // True once every listed item has been placed at least once.
        return isComplate;
    }
}

/// <summary>
/// itenID links the entry to an inventory itemID. isCreate is reset on each round, while createCnt
/// only grows.
/// </summary>
[System.Serializable]
public class CreateItemData
{
    public int itenID;
    public bool isCreate;
    public string itemName;
    public int createCnt;
}
