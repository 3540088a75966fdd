/*
 * An item-value pair starts out as the inventory's empty id with a value of zero. A separate
 * component adds one unit of its configured item to the singleton inventory when asked.
 */
using UnityEngine;
using EasySelect;

[System.Serializable]
public class EasySelectInventoryItemValue {
    public int itemID;
    public int value;

    /// <summary>
    /// A new pair holds no item until it is assigned, so code reading it can test for the empty id.
    /// </summary>
    public EasySelectInventoryItemValue() {
        this.itemID = EasySelectInventoryCore.EMPTY_ID;
        this.value = 0;
    }

}

/// <summary>
/// 取得用指定イベント追加用スクリプト
/// </summary>
public class EasySelectInventoryAddEvent : MonoBehaviour {
    public EasySelectInventoryData itemData;


    /// <summary>
    /// インベントリにアイテムを入れる
    /// </summary>
    public void AddItem() {
        // Each call adds exactly one unit; an unassigned itemData makes this throw before the
        // inventory is reached.
        EasySelectInventoryCore.Instance.AddItem(itemData.itemID, 1);

    }





}
