/*
 * Makes the configured target the EventSystem's selected object when OnSelect is called.
 */
using EasySelect;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;


public class GUISelecter : MonoBehaviour {
    public GameObject target;

    public void OnSelect() {
        EventSystem.current.SetSelectedGameObject(target);
    }
}
