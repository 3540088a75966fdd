/*
 * Turns a show-or-hide request for inventory item pop-ups into a message on UniRx's default
 * MessageBroker. Whichever subscribers are listening react to it.
 */
using UnityEngine;
using EasySelect;
using UniRx;

/// <summary>
/// インベントリのアイテム表示のオンオフを切り替えるもの
/// </summary>
public class EasySelectItemViewChange : MonoBehaviour {
    /// <summary>
    /// 存在しているアイテムのポップアップ表示を変更する
    /// </summary>
    /// <param name="isShow"></param>
    public void ItemViewChange(bool isShow) {
        // A fresh message object is built on every call, so subscribers never share one instance
        // between publishes.
        EasySelectInventoryItemViewChange itemview = new EasySelectInventoryItemViewChange();
        itemview.isShow = isShow;
        MessageBroker.Default.Publish<EasySelectInventoryItemViewChange>(itemview);
    }
}
