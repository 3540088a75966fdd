/*
 * Defines an inventory item as a Unity asset created from the editor menu. The asset holds the
 * item's ID, selector texts, icon, prefab, stack limit, throw/use/key flags, throw spawn pose and
 * stage spawn limit. Clone builds a new in-memory instance with the same values, and gives it its
 * own copy of the selector data.
 */
using UnityEngine;

namespace EasySelect
{
    [CreateAssetMenu(fileName = "EasySelectInventoryData", menuName = "EasySelect/EasySelectInventoryData")]
    public class EasySelectInventoryData : ScriptableObject
    {

        public int itemID;
        public SelectorObjectData selectorData;
        public Texture2D icon;
        public GameObject prefab;

        public int maxValue; //アイテムの最大所持数。1以上の数字。1の場合はスタックせず新規スロットに突っ込む

        public bool isThrowItem; //true = アイテム投げ機能が利用可能
        public bool isUseItem;//ture = アイテム機能使用が可能

        public bool isKeyItem = true; //true = このアイテムは主にキーイベントで使用される。light = ランダムでセットしない。general = シーン終了時にランダムで再セットする
        public bool isRandomSetItem = true; //ランダムにステージにセットされない。メインでなく特定アイテムを発生させたいとき用
        public bool isInfinite = false;

        public Vector3 pos; //投げ可能アイテム発生位置
        public Vector3 rot; //投げアイテム発生時角度

        public bool isBotu; //true = 投げ機能を利用すると、スロットから所持アイテムが消失する
        public int createLimit = 1; //ステージ内で出現するアイテムの最大数制限

        public string UseApplications = "";//アイテムの使用条件

        /// <summary>
        /// シーン終了時のステージ外データ保持にて、EasySelectInventoryDataがアドレス参照で参照され、一部データに参照値が書きかえられてしまうのを防ぐ
        /// </summary>
        /// <returns></returns>
        public EasySelectInventoryData Clone()
        {

            // CreateInstance makes an object that is not saved as an asset. The icon and prefab
            // assignments below copy references, so both objects share those; selectorData gets
            // its own instance through SelectorObjectData.Clone.
            EasySelectInventoryData _data = ScriptableObject.CreateInstance<EasySelectInventoryData>();
            _data.itemID = this.itemID;
            // selectorData must be set, because calling Clone on a null reference throws here.
            _data.selectorData = this.selectorData.Clone();
            _data.icon = this.icon;
            _data.prefab = this.prefab;
            _data.maxValue = this.maxValue;
            _data.isThrowItem = this.isThrowItem;
            _data.isUseItem = this.isUseItem;
            _data.isInfinite = this.isInfinite;
            _data.pos = this.pos;
            _data.rot = this.rot;
            _data.isKeyItem = this.isKeyItem;
            _data.isRandomSetItem = this.isRandomSetItem;
            _data.isBotu = this.isBotu;
            _data.createLimit = this.createLimit;
            _data.UseApplications = this.UseApplications;
            return _data;
        }
    }
}
