/*
 * Setup helpers that turn a plain object into a pick-up item. GPropSet links a DunGen GlobalProp
 * to the item's id. SetUp sets the layer, a kinematic Rigidbody, the item component and its
 * collision list, a highlight bridge and a pickup sound. Each component is fetched or added, so
 * running either method twice adds no duplicates.
 */
using DunGen;
using EasySelect;
using UnityEngine;

/// <summary>
/// ワンクリック環境構築用スクリプト
/// </summary>
public class SelectorItemOneClickSetup : MonoBehaviour {

    public void GPropSet() {
        SelectorInventoryItemObject itemObj = gameObject.GetComponent<SelectorInventoryItemObject>();
        if (itemObj == null) {
            // Without an item component there is no id to copy, so nothing is added.
            return;
        }

        GlobalProp prop = this.gameObject.GetComponent<GlobalProp>();
        if (prop == null) {
            prop = this.gameObject.AddComponent<GlobalProp>();
        }

        // The prop group takes the same number as the item id, so props of one item type fall into
        // one group.
        prop.PropGroupID = itemObj.itemData.itemID;
    }

    public void SetUp() {
        // The layer is fixed at 11, replacing whatever layer the object had.
        this.gameObject.layer = 11;
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        if (rb == null) {
            rb = gameObject.AddComponent<Rigidbody>();
        }
        // Kinematic, so physics cannot move or drop the item while it sits in the level.
        rb.isKinematic = true;

        SelectorInventoryItemObject itemObj = this.gameObject.GetComponent<SelectorInventoryItemObject>();
        if (itemObj == null) {
            itemObj = this.gameObject.AddComponent<SelectorInventoryItemObject>();
        }
        itemObj.itemRig = rb;
        itemObj.highlightTarget = this.gameObject;
        // Runs after the Rigidbody and highlight target are assigned, so the collision list is
        // gathered on a fully wired item.
        itemObj.GetItemCollisions();

        //ハイライトブリッジ初期化
        if (this.gameObject.GetComponent<HighLightPluseBridge>() == null) {
            // The bridge is added without a profile; one has to be assigned before its Start loads
            // it.
            this.gameObject.AddComponent<HighLightPluseBridge>();
        }

        //アイテム取得時の音関係
        MAPlaySE se = this.gameObject.GetComponent<MAPlaySE>();
        if (se == null) {
            se = this.gameObject.AddComponent<MAPlaySE>();
        }
        // The sound is chosen by name and played as a positional 3D sound.
        se.seName = "ItemGetSE";
        se.is3DSound = true;
    }
}
