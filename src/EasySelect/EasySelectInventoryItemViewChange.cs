/*
 * Message telling the prefab manager to show or hide held items.
 */
namespace EasySelect
{
	public class EasySelectInventoryItemViewChange {
		public bool isShow = true;
   }
}
