/*
 * Reads a named Rewired action for player 0, calling OnKeyDown on the frame it is pressed and
 * OnKeyUp on the frame it is released.
 */
using UnityEngine;
using Rewired;
using UniRx;

namespace EasySelect{
	public class EasySelectInputUnityRewired : EasySelectInputBase {
		public string keymapName = "Interact";
		public Player _player;

        private void Awake(){
            // The player is fetched in Awake so it exists before the first Update.
            _player = ReInput.players.GetPlayer(0);
        }

        private void Update(){
			if(!inputEnabled){
                // While input is disabled, OnKeyUp runs every frame and ends any interaction.
                OnKeyUp();
                return;
            }
            if (_player.GetButtonDown(keymapName))
            {
                OnKeyDown();
                var item = EasySelectInventoryCore.Instance.GetSelectSlotItem();
                if(item != null && item.itemID == 13) Debug.Log("消化器をシューシュー！！");
			}
			if(_player.GetButtonUp(keymapName)){
                OnKeyUp();
			}



        }
    }
}
