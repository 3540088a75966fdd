/*
 * A pickable item that, when interacted with, adds getValue of its item ID to the inventory
 * singleton and destroys itself. Awake collects every collider and the first rigidbody in its
 * children, freezes the rigidbody, then turns the colliders on. Other code can switch the
 * colliders off for hand-held mode or turn them into triggers. If something makes the rigidbody
 * non-kinematic, Update freezes it again once it falls asleep.
 */
using UnityEngine;

namespace EasySelect
{
    public class SelectorInventoryItemObject : SelectorObject
    {
        [SerializeField,Tooltip("獲得時に入るアイテムデータ")]
        public EasySelectInventoryData itemData;
        [SerializeField,Tooltip("アイテム自身が持つ当たり判定配列")]
        public Collider[] itemColliders;
        [SerializeField,Tooltip("アイテム自身のRigidbody")]
        public Rigidbody itemRig;
        [Tooltip("獲得できるアイテムの数"),SerializeField]
        public int getValue = 1;
        private void Awake()
        {
            // Must run before HandHavingModeChange, whose loop reads the itemColliders array this
            // call fills.
            GetItemCollisions();
            HandHavingModeChange(false);
        }

        //インタラクト時の動作
        public override void InteractStart()
        { 
            // Pickup happens only when the inventory accepts this ID and no interaction is in
            // progress; otherwise nothing changes.
            if (EasySelectInventoryCore.Instance.HasAddItem(itemData.itemID) && !onInteract)
            {
                isEnabled = false;
                EasySelectInventoryCore.Instance.AddItem(itemData.itemID, getValue);            
                // The event fires before Destroy, so listeners still see this object.
                onInteractComplateEvent.Invoke();
                Destroy(this.gameObject);
            }          
        }
        /// <summary>
        /// 手持ちモードに入った時、取ったアイテムに当たり判定を加えないようにする関数
        /// </summary>
        /// <param name="handHaving">獲得可能状態ならflase,取得完了ならtrue</param>
        public void HandHavingModeChange(bool handHaving)
        {
            for(int i = 0; i < itemColliders.Length; i++)
            {
                itemColliders[i].enabled = !handHaving;
            }
        }
        /// <summary>
        /// ロングタップUIに乗っているときのアイテム状態。当たり判定ではなくトリガーにしてすり抜けさせる関数
        /// </summary>
        public void SetTriggerMode()
        {
            for (int i = 0; i < itemColliders.Length; i++)
            {
                itemColliders[i].isTrigger = true;
            }
        }
        // Update is called once per frame
        void Update()
        {
            // A sleeping rigidbody has settled, so freezing it here stops further simulation until
            // another script releases it.
            if (!itemRig.isKinematic && itemRig.IsSleeping())
            {
                itemRig.isKinematic = true;
                itemRig.useGravity = false;
            }
        }
        /// <summary>
        /// 物理演算を止める関数
        /// </summary>
        public void GetItemCollisions()
        {
            // Overwrites any inspector-assigned colliders and rigidbody with what is found on this
            // object and its children.
            itemColliders = this.gameObject.GetComponentsInChildren<Collider>();
            itemRig = this.gameObject.GetComponentInChildren<Rigidbody>();
            itemRig.useGravity = false;
            itemRig.isKinematic = true;
        }
    }
}
