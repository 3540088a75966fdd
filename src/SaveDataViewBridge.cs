/*
 * Forwards Show to the SaveDataView singleton instance, so a scene object can open the save screen
 * without holding a reference to it.
 */
using UnityEngine;
using UnityEngine.Events;

public class SaveDataViewBridge : MonoBehaviour
{
	public void Show()
	{
		SaveDataView.Instance.Show();
	}
}
