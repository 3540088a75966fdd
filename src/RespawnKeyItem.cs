/*
 * Respawn replaces a named scene item with a fresh copy at itemSetPoint, unless the player's
 * inventory already holds targetData's item.
 */
using EasySelect;
using UnityEngine;

public class RespawnKeyItem : MonoBehaviour
{
    public string targetName;
    public EasySelectInventoryData targetData;
    public GameObject itemSetPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Respawn() {
        if (GameManager.Instance.inventoryGUI.inventory.HasItem(targetData.itemID)) {
            Debug.Log("指定のアイテムは持ってますよ");
            return;
        }

        Debug.Log("指定アイテムが未所持なのでリスポーンします");
        // If no active object has targetName, nothing happens.
        GameObject target = GameObject.Find(targetName);
        if (target != null) {
            var item = target.GetComponent<SelectorInventoryItemObject>();
            if (item != null) {
                var clone = Instantiate(item.itemData.Clone().prefab);
                // The clone is parented first and then zeroed locally, so it sits exactly at
                // itemSetPoint's position and rotation.
                clone.transform.parent = itemSetPoint.transform;
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localEulerAngles = Vector3.zero;
            }
            // The found object is destroyed even when it lacks SelectorInventoryItemObject, in
            // which case nothing is spawned.
            Destroy(target);
        }
    }
}
