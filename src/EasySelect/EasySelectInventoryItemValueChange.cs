/*
 * Message published by the inventory, naming the action and optionally the item definition.
 */
namespace EasySelect
{
	public class EasySelectInventoryItemValueChange {
		public EasySelectInventoryCore inventory;
		public MODE mode;//アクションの種類
		public EasySelectInventoryData itemData;//使用アイテムの場合のみ、他はnull

		public enum MODE{CREATE,DROP,THROW,USE,EVENT_USE}//追加、棄却、投てき、使用(情報のみ), 使用
   }
}
