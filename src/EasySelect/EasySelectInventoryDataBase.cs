/*
 * Looks up item definitions by ID and returns Clone() of the first match in dataList, or null when
 * no entry has that ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EasySelect{
	public class EasySelectInventoryDataBase : MonoBehaviour {
		public List<EasySelectInventoryData> dataList;

		private void Start(){
		}

		public EasySelectInventoryData GetItemData(int itemID){
			var res = dataList.Where(x=>x.itemID == itemID).FirstOrDefault();
			if(res != null){
				return res.Clone();
			}else{
				return null;
			}
		}

	}

}
