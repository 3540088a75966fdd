/*
 * Moves UI selection between objects when directional buttons are pressed on Rewired player 0.
 * Start watches the EventSystem's selected object and records whether it is this object. Update
 * runs only while the component is enabled and selected. It walks dataList in order, and the first
 * entry whose direction's button went down this frame selects that entry's target. So selection
 * hops only from the currently selected object, and a later entry for the same direction never
 * fires.
 */
using System.Collections.Generic;
using EasySelect;
using Rewired;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class GUIInputSelecterData
{
    public GameObject selectTarget;
    /// <summary>
    /// The direction that moves selection to selectTarget while the owning object is selected.
    /// Defaults to UP.
    /// </summary>
    public GUIInputSelecter.INPUT_TYPE input = GUIInputSelecter.INPUT_TYPE.UP;
}

public class GUIInputSelecter : MonoBehaviour {
    public enum INPUT_TYPE {
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4
    }

    public List<GUIInputSelecterData> dataList;

    private Player _player;
    /// <summary>
    /// Set by the Start subscription and read in Update. It is true only while the EventSystem's
    /// current selection is this GameObject.
    /// </summary>
    private bool isTarget;

    public bool isEnabled = true;

    // Use this for initialization
    void Start () {
        _player = ReInput.players.GetPlayer(0);

        // The subscription is added to this GameObject, so it is disposed when the object is
        // destroyed.
        this.ObserveEveryValueChanged(x => EventSystem.current.currentSelectedGameObject)
            .Subscribe(x => {
                if(x == gameObject) {
                    isTarget = true;
                }
                else {
                    isTarget = false;
                }
            }).AddTo(gameObject);
    }

    // Update is called once per frame
    void Update () {
        if (isEnabled) {
            if (isTarget) {
                for(int i = 0; i < dataList.Count; i++) {
                    GUIInputSelecterData data = dataList[i];
                    if(data.input == INPUT_TYPE.UP) {
                        // Action names are matched exactly as written, including the upper-case
                        // UI_UP.
                        if(_player.GetButtonDown("UI_UP")) {
                            EventSystem.current.SetSelectedGameObject(data.selectTarget);
                            // Returning ends the loop, so at most one selection change happens per
                            // frame.
                            return;
                        }
                    }
                    else if (data.input == INPUT_TYPE.LEFT) {
                        if (_player.GetButtonDown("UI_Left")) {
                            EventSystem.current.SetSelectedGameObject(data.selectTarget);
                            return;
                        }
                    }
                    else if (data.input == INPUT_TYPE.DOWN) {
                        if (_player.GetButtonDown("UI_Down")) {
                            EventSystem.current.SetSelectedGameObject(data.selectTarget);
                            return;
                        }
                    }
                    else if (data.input == INPUT_TYPE.RIGHT) {
                        if (_player.GetButtonDown("UI_Right")) {
                            EventSystem.current.SetSelectedGameObject(data.selectTarget);
                            return;
                        }
                    }
                }
            }
        }
    }
}
