/*
 * Writes a fixed line to the Unity console whenever ShowMessage is called.
 */
using UnityEngine;

namespace EasySelect{
	public class EasySelectDebugMessage : MonoBehaviour {
		public void ShowMessage(){
			Debug.Log("イベント実行");	
		}
	}
}
