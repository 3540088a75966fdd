/*
 * Base for objects the player can select and interact with. It holds the SelectorObjectData shown
 * for the object, an in-interaction flag and a completion event. Subclasses override
 * InteractStart, which does nothing in this class. The other methods move the local position:
 * ExitTrigger parks the object at height 9999, ResetTrigger returns it to the position recorded by
 * the first Init call, and UnsetHitTest does both one frame apart.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using UniRx;

namespace EasySelect
{
    public class SelectorObject : MonoBehaviour, ISelectorObject
    {
        public SelectorObjectData data;

        [SerializeField]
        protected bool onInteract;

        public bool isEnabled = true;

        public GameObject highlightTarget;

        public UnityEvent onInteractComplateEvent;

        private Vector3 defaultPos;
        /// <summary>
        /// Ensures defaultPos is recorded only on the first Init, which each moving method calls
        /// before it moves the object.
        /// </summary>
        private bool isDefaultSet = false;

        /// <summary>
        /// Holds the pending one-frame restore from UnsetHitTest. The other moving methods dispose
        /// it so that an old restore cannot undo a later move.
        /// </summary>
        private IDisposable sq;

        public void Init()
        {
            if (!isDefaultSet)
            {
                defaultPos = this.gameObject.transform.localPosition;
                isDefaultSet = true;
            }
        }

        void Start()
        {
            onInteract = false; //リセットする
        }

        public void InteractStateChange(bool val)
        {
            onInteract = val;
        }

        public virtual void InteractStart()
        {

        }

        public virtual void InteractEnd()
        {

        }


        public virtual void UnsetHitTest()
        {
            Init();
            if (sq != null)
            {
                sq.Dispose();
            }

            sq = Observable.Return(0).Do(_ =>
            {
                this.transform.localPosition = new Vector3(0, 9999, 0);

            }).DelayFrame(1).Subscribe(x =>
            {
                this.transform.localPosition = defaultPos;
            }).AddTo(this.gameObject);
        }


        public void ExitTrigger()
        {
            Init();
            if (sq != null)
            {
                sq.Dispose();
            }
            this.gameObject.transform.localPosition = new Vector3(0, 9999, 0);
        }

        public void ResetTrigger()
        {
            Init();
            if (sq != null)
            {
                sq.Dispose();
            }

            this.gameObject.transform.localPosition = defaultPos;
        }

        public void ChangeEnabled(bool val)
        {
            this.isEnabled = val;
        }
    }
}
