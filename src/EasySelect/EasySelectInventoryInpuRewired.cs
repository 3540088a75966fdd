/*
 * Reads inventory controls for Rewired player 0 each frame and turns button presses into the slot,
 * drop, throw and use actions of EasySelectInventoryInputBase. The action names are editable
 * fields and are looked up by name in Rewired.
 */
using DG.Tweening;
using Rewired;
using UnityEngine;


namespace EasySelect
{
    public class EasySelectInventoryInpuRewired : EasySelectInventoryInputBase
    {
        public Player _player;

        public string nextSlotKey = "NextSlot";
        public string prevSlotKey = "PrevSlot";
        public string dropItemKey = "DropItem";
        public string throwItemKey = "ThrowItem";
        public string useItemKey = "UseItem";

        private void Start()
        {
            // The player is fetched once here and kept for every later Update.
            _player = ReInput.players.GetPlayer(0);
        }

        // Update is called once per frame
        public void Update()
        {
            if(!inputEnabled)
            {
                //操作無効
                return;
            }


            // Each action is checked on its own, so several can fire in one frame. When they do,
            // they run in the order next, previous, drop, throw, use.
            if(_player.GetButtonDown(nextSlotKey))
            {
                NextSlot();
            }
            if(_player.GetButtonDown(prevSlotKey))
            {
                PrevSlot();
            }

            
            if (_player.GetButtonDown(dropItemKey))
            {
                DropItem();
            }
            if (_player.GetButtonDown(throwItemKey))
            {
                ThrowItem();
            }
            if (_player.GetButtonDown(useItemKey))
            {
                UseItem();
            }
        }

    }

}
