/*
 * Runs an inventory panel that shows the selected item's name, info and icon. Every inventory
 * change message refreshes it from the selected slot. Each frame the panel toggles when the
 * Rewired keymapName action is pressed, the panel is enabled and the game state is PLAY or
 * INVENTORY. Show and Hide switch the CanvasGroup, player control, cursor and GameManager state
 * together. Hide also closes logView, and ChangeDocView swaps the panel out for logView.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using EasySelect;
using DG.Tweening;
using Rewired;

public class InventoryView : MonoBehaviour
{

    public string keymapName = "";

    public CanvasGroup view;

    public bool isEnabled = true;

    public Image nameLabelBG;
    public Text nameLabel;
    public Text infoLabel;
    public Image portrait;

    public Button useButton;

    public bool isShow;


    public EasySelectInventoryData currentData;

    public LogView logView;


    public Player _player;

    public UnityEngine.Events.UnityEvent onShowEvent;
    public UnityEngine.Events.UnityEvent onHideEvent;


    void Start()
    {

        // Rewired player 0 is the only player whose input is read.
        _player = ReInput.players.GetPlayer(0);


        // アイテム情報変更の判定を受けて情報更新
        MessageBroker.Default.Receive<EasySelectInventoryItemValueChange>()
            .Subscribe(x => {

                // The view follows the inventory's selected slot, not the item named in the
                // message.
                UpdateView(x.inventory.GetSelectSlotItemData());


            }).AddTo(this.gameObject);

        GameManager gm = SingletonMonoBehaviour<GameManager>.Instance;

        // INVENTORY is accepted so the key can close the panel as well as open it.
        this.UpdateAsObservable().Where(x=> isEnabled).Where(x => gm.state == GameManager.GAME_STATE.PLAY || gm.state == GameManager.GAME_STATE.INVENTORY)
            .Where(x => _player.GetButtonDown(keymapName)).Subscribe(x => {

            Toggle();

        }).AddTo(this.gameObject);



        //使用ボタンへの反応
        useButton.OnClickAsObservable().Subscribe(x => {
            ItemUse();
                
            
        
        }).AddTo(this.gameObject);




        // The panel starts empty and closed, with control handed back and the state set to PLAY.
        UpdateView(null);
        Hide();

    }

    void ItemUse()
    {
        EasySelectInventoryCore core = EasySelectInventoryCore.Instance;

        // currentData is null after UpdateView(null), and the use button is set inactive in both
        // branches of UpdateView.
        core.UseItem(currentData.itemID);



    }

    public void UpdateView(EasySelectInventoryData d)
    {

        if (d != null)
        {
            nameLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.selectorData.nameKey);
            infoLabel.text = EasySelectLangManagerBase.Instance.GetTranslation(d.selectorData.infoKey);
            // A new Sprite is made only when the icon's texture changes, with its pivot at the
            // bottom left and 16 pixels per unit.
            if (portrait.sprite == null || portrait.sprite.texture != d.icon)
            {
                portrait.sprite = Sprite.Create(d.icon, new Rect(0, 0, d.icon.width, d.icon.height), Vector2.zero, 16);
            }
            portrait.gameObject.SetActive(true);
            useButton.gameObject.SetActive(false);
            nameLabelBG.enabled = true;
            currentData = d;
        }
        else
        {
            // With no item, the labels are cleared and the portrait and name background hidden, so
            // nothing stale is left.
            useButton.gameObject.SetActive(false);
            nameLabelBG.enabled = false;
            nameLabel.text = "";
            infoLabel.text = "";
            portrait.gameObject.SetActive(false);
            currentData = null;
        }
  

    }


    public void Show()
    {

        // ファストトラベル画面と重なって表示しないように（GameManagerが無いと実行されない
        if (SingletonMonoBehaviour<GameManager>.Instance != null)
        {
            if (SingletonMonoBehaviour<GameManager>.Instance.ftView != null && SingletonMonoBehaviour<GameManager>.Instance.ftView.isShow)
            {
                return;
            }
        }
   



        SingletonMonoBehaviour<PlayerStateManager>.Instance.ControlInvalid();
        SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
        SingletonMonoBehaviour<GameManager>.Instance.state = GameManager.GAME_STATE.INVENTORY;

        view.blocksRaycasts = true;
        view.interactable = true;
        view.alpha = 1;
        isShow = true;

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

        // Closing the inventory also closes the log view opened by ChangeDocView.
        if (logView.isShow)
        {
            logView.Hide();
        }

        onHideEvent.Invoke();

    }

    public void ChangeDocView()
    {
        // isShow and the INVENTORY state stay set, so the toggle key still sees the inventory as
        // open.
        view.blocksRaycasts = false;
        view.interactable = false;
        view.alpha = 0;

        logView.Show();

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
