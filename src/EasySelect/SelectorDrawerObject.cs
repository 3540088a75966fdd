/*
 * Drawer counterpart of the door: it toggles between open and close values by local rotation or
 * local position, using a DOTween sequence. It has no enemy lock, layer switch or pathfinding
 * update. The collider becomes a trigger as soon as opening starts and turns solid again only when
 * a closing tween finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UniRx;



namespace EasySelect
{
    public class SelectorDrawerObject : SelectorObject
    {
        public enum DRAWER_TYPE {ROTATE, MOVE}

        /// <summary>
        /// Chooses whether open and close are treated as Euler angles or as local positions.
        /// </summary>
        public DRAWER_TYPE doorType = DRAWER_TYPE.ROTATE;

        public Ease easeType = Ease.Linear;
        public float duration = 0.5f;

        public GameObject target;
        public bool isOpen = false;
        public Collider col;

        public Vector3 open;
        public Vector3 close;


        private Sequence sq;

        // Start is called before the first frame update
        void Start()
        {

        }

        public override void InteractStart()
        {
            if (!this.onInteract)
            {
                DrawerExec();
            }
        }
        /// <summary>
        /// The completion event fires on every call, before the tween is built.
        /// </summary>
        public void DrawerExec(bool isEnemyOpen = false)
        {
            onInteractComplateEvent.Invoke();

            // Killing the previous sequence also drops its OnComplete, so a reversed tween starts
            // from wherever the drawer stopped.
            if (sq != null)
            {
                sq.Kill();
            }

            sq = DOTween.Sequence();

            if (!isOpen)
            {
                if (doorType == DRAWER_TYPE.ROTATE)
                {
                    sq.Append(target.transform.DOLocalRotate(open, duration).SetEase(easeType));
                }
                else if (doorType == DRAWER_TYPE.MOVE)
                {
                    sq.Append(target.transform.DOLocalMove(open, duration).SetEase(easeType));
                }

                isOpen = true;

            }
            else
            {
                if (doorType == DRAWER_TYPE.ROTATE)
                {
                    sq.Append(target.transform.DOLocalRotate(close, duration).SetEase(easeType));
                }
                else if (doorType == DRAWER_TYPE.MOVE)
                {
                    sq.Append(target.transform.DOLocalMove(close, duration).SetEase(easeType));
                }
                isOpen = false;
            }

            // Opening sets the trigger right away so the drawer does not block while it slides or
            // swings.
            if (isOpen)
            {
                col.isTrigger = true;
            }

            // Only the sequence that finishes sets the final state. After a close completes,
            // isOpen is false and the collider blocks again.
            sq.OnComplete(() => {
                col.isTrigger = isOpen;
            });
        }


        /// <summary>
        /// GetOpen and GetClose store the target's current rotation or position as the open or
        /// close value for the current type.
        /// </summary>
        private void GetOpen()
        {
            if (doorType == DRAWER_TYPE.ROTATE)
            {
                open = target.transform.localEulerAngles;
            }
            else if (doorType == DRAWER_TYPE.MOVE)
            {
                open = target.transform.localPosition;
            }
        }

        private void GetClose()
        {
            if (doorType == DRAWER_TYPE.ROTATE)
            {
                close = target.transform.localEulerAngles;
            }
            else if (doorType == DRAWER_TYPE.MOVE)
            {
                close = target.transform.localPosition;
            }
        }

        /// <summary>
        /// Any running tween is killed first so it cannot move the drawer away from the snapped
        /// close value.
        /// </summary>
        public void SetCloseState()
        {
            if (sq != null)
            {
                sq.Kill();
            }
            if (doorType == DRAWER_TYPE.ROTATE)
            {
                target.transform.localEulerAngles = close;
            }
            else if (doorType == DRAWER_TYPE.MOVE)
            {
                target.transform.localPosition = close;
            }

            isOpen = false;
            col.isTrigger = false;
        }

        /// <summary>
        /// Points highlightTarget and target at this GameObject, takes its Collider, and adds a
        /// HighLightPluseBridge if there is none, so the drawer animates itself.
        /// </summary>
        private void SetSetting()
        {
            highlightTarget = target = this.gameObject;
            col = this.gameObject.GetComponent<Collider>();

            if (!this.gameObject.GetComponent<HighLightPluseBridge>())
            {
                this.gameObject.AddComponent<HighLightPluseBridge>();
            }
        }
    }
}
