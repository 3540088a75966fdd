/*
 * Runs a fast-travel panel that lists buttons for visited rooms and finishes a warp. Show and Hide
 * switch the CanvasGroup, player control, cursor and GameManager state together. Show also
 * rebuilds the button list under buttonRoot, and Hide clears it. FastTravelComplate ends a warp:
 * it plays the fade and sound, takes the warp item, fires fastTravelEvent and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DarkTonic.MasterAudio;
using EasySelect;

public class FastTravelView : SingletonMonoBehaviour<FastTravelView>
{


    public CanvasGroup view;

    public Text titleText;
    public GameObject fastTravelButton;
    public GameObject buttonRoot;

    public EasySelectInventoryData warpItemData;

    public bool isShow;

    public FadeViewBridge fade;

    public bool isEnabled = true;

    public string warpSE = "FasttravelSE";

    public UnityEngine.Events.UnityEvent onShowEvent;
    public UnityEngine.Events.UnityEvent onHideEvent;


    public UnityEngine.Events.UnityEvent fastTravelEvent;

    // Start is called before the first frame update
    void Start()
    {
        isShow = true;
        // Hide does not check isShow, so the panel starts closed with player control restored and
        // the state set to PLAY.
        Hide();
    }

    public void FastTravelComplate()
    {
        fade.QuickShow();
        fade.Hide();
        // MasterAudio plays the sound named in warpSE at the player's transform.
        MasterAudio.PlaySound3DAtTransform(warpSE, SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform);
        EasySelectInventoryCore.Instance.RemoveItemEvent(warpItemData.itemID, true);
        fastTravelEvent.Invoke();
        Hide();

    }

    public void Show()
    {

        if (!isEnabled)
        {
            return;
        }

        // The panel will not open over GameManager's inventory view while that view is shown.
        if (SingletonMonoBehaviour<GameManager>.Instance.inventoryView != null && SingletonMonoBehaviour<GameManager>.Instance.inventoryView.isShow)
        {
            return;
        }

        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.INVENTORY;


        view.blocksRaycasts = true;
        view.interactable = true;
        view.alpha = 1;
        isShow = true;

        // Buttons are built fresh on each open because Hide always destroys them.
        CreateList();

        onShowEvent.Invoke();

    }
    public void Hide()
    {
        SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(false);
        view.blocksRaycasts = false;
        view.interactable = false;
        view.alpha = 0;
        isShow = false;


        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlValid();
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.PLAY;

        DeleteList();

        onHideEvent.Invoke();

    }

    public void ChangeInventoryView()
    {
        // Only the canvas is hidden and the list cleared; isShow, cursor, control and game state
        // are left as Show set them.
        view.blocksRaycasts = false;
        view.interactable = false;
        view.alpha = 0;
        DeleteList();
    }

    public void CreateList()
    {
        for (int i = 0; i < SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.inRoomList.Count; i++)
        {
            DungenRoomName room = SingletonMonoBehaviour<PlayerStateManager>.Instance.mapChecker.inRoomList[i];

            // Rooms marked with useFastTravel false get no button.
            if (!room.useFastTravel)
            {
                continue;
            }

            GameObject btn = Instantiate(fastTravelButton);
            // Assigning transform.parent keeps the world position, so local position and scale are
            // reset next to place the button at the root's origin.
            btn.transform.parent = buttonRoot.transform;
            btn.transform.localPosition = Vector3.zero;
            btn.transform.localScale = Vector3.one;



            btn.GetComponent<FastTravelButton>().SetData(room);
        }

    }

    public void DeleteList()
    {
        foreach(Transform child in buttonRoot.transform)
        {
            // Destroy takes effect at the end of the frame, so the children still count under
            // buttonRoot until then.
            Destroy(child.gameObject);
        }

    }

    public void Toggle()
    {
        if (isShow)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }


}
