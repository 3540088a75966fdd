/*
 * Runs the document log panel. Show pauses player control, reveals the cursor, sets the game state
 * to INVENTORY and builds one LogViewItem per entry in DocumentLogManager's docList under
 * logViewRoot. Hide reverses all of that, destroys the items and also closes the inventory if it
 * is open. ChangeInventoryView swaps to the inventory panel without restoring control.
 */
using UnityEngine;
using UnityEngine.UI;
using EasySelect;

public class LogView : MonoBehaviour {
	public CanvasGroup view;
	public bool isShow;
	public DocumentData currentData;
	public GameObject logViewItemPrefab;
	public GameObject logViewRoot;

	public Text titleText;
	public Text infoText;

	public InventoryView inventoryView;

	// Use this for initialization
	void Start () {
		// isShow is forced true so the panel, first cleared by UpdateView(null), goes through the
		// full Hide path and starts in PLAY state with control enabled.
		isShow = true;
		UpdateView (null);

		Hide ();
	}

	public void UpdateView(DocumentData d){
		if (d != null) {
			titleText.text = EasySelectLangManagerBase.Instance.GetTranslation (d.titleTextKey);
			infoText.text = EasySelectLangManagerBase.Instance.GetTranslation (d.infoTextKey);
		} else {
			titleText.text = infoText.text = "";
		}
	}

	public void Show(){
		PlayerStateManager.Instance.ControlInvalid ();
		PlayerStateManager.Instance.CursorVisible (true);
		GameManager.Instance.state = GameManager.GAME_STATE.INVENTORY;

		view.blocksRaycasts = true;
		view.interactable = true;
		view.alpha = 1;
		isShow = true;

		CreateList ();
	}

	public void Hide(){
		PlayerStateManager.Instance.CursorVisible (false);

		view.blocksRaycasts = false;
		view.interactable = false;
		view.alpha = 0;
		isShow = false;

		PlayerStateManager.Instance.ControlValid ();
		GameManager.Instance.state = GameManager.GAME_STATE.PLAY;

		DeleteList ();

		if (inventoryView.isShow) {
			inventoryView.Hide ();
		}

	}

	public void ChangeInventoryView(){
		view.blocksRaycasts = false;
		view.interactable = false;
		view.alpha = 0;

		DeleteList ();

		inventoryView.Show ();
	}

	public void CreateList(){
		for (int i = 0; i < DocumentLogManager.Instance.docList.Count; i++) {
			var docData = DocumentLogManager.Instance.docList [i];
			var prefab = Instantiate (logViewItemPrefab);
			// The parent is set before local position and scale are reset, so each item sits at
			// the root's origin at unit scale.
			prefab.transform.parent = logViewRoot.transform;
			prefab.transform.localPosition = Vector3.zero;
			prefab.transform.localScale = Vector3.one;
			var item = prefab.GetComponent<LogViewItem> ();
			item.logView = this;
			item.SetData (docData);
		}
	}

	public void DeleteList(){
		foreach (Transform n in logViewRoot.transform) {
			GameObject.Destroy(n.gameObject);
		}
	}

	public void Toggle(){
		if (isShow) {
			Hide ();
		} else {
			Show ();
		}
	}
}
