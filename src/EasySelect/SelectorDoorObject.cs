/*
 * Animates a door between open and close values with DOTween, by local rotation, local position or
 * scale, and keeps the layer, collider and A* pathfinding tags in step. DoorExec flips isOpen and
 * the layer at once, then starts a tween; the collider becomes a trigger when opening starts and
 * turns solid again only when a closing tween completes. UpdateTarg retags the graph nodes inside
 * the collider's bounds when the tween ends. An enemy-triggered open sets a 3-second lock, counted
 * down each frame, during which player calls only fire the completion event. SetCloseState snaps
 * the door shut without animation.
 */
using System;
using DG.Tweening;
using Pathfinding;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.Events;

namespace EasySelect
{
    public class SelectorDoorObject : SelectorObject
    {
        public enum DOORTYPE { ROTATE, MOVE, SCALE }

        public DOORTYPE doorType = DOORTYPE.ROTATE;

        public Ease easeType = Ease.Linear;
        /// <summary>
        /// Sets the length of each open or close tween, in seconds.
        /// </summary>
        public float duration = 0.5f;

        public GameObject target;
        public bool isOpen = false;

        /// <summary>
        /// These are read as Euler angles, a local position or a local scale, depending on
        /// doorType.
        /// </summary>
        public Vector3 open;
        public Vector3 close;

        public string openLayerName = "Default";
        public string closeLayerName = "Default";

        public GameObject layerTarget;
        /// <summary>
        /// These are the pathfinding tags written to nodes within bounds. UpdateTarg rejects values
        /// above 31.
        /// </summary>
        public int openTag = 1;
        public int closeTag = 2;

        public Collider col;
        /// <summary>
        /// Copied from the collider once in Awake, so later moves of the collider do not change the
        /// retagged area.
        /// </summary>
        public Bounds bounds;

        //敵ドアロック変数
        public bool isEnemyDoorLock = false;
        /// <summary>
        /// Seconds left on the enemy lock. It counts down only while isEnemyDoorLock is true and is
        /// clamped to 0.
        /// </summary>
        public float enemyDoorLockCountDown;

        /// <summary>
        /// The running tween, which is killed before a new one starts so that an earlier open or
        /// close tween stops driving the door.
        /// </summary>
        private Sequence sq;

        void Awake()
        {
            bounds = col.bounds;
        }
        void Start()
        {
            // Example: a 3-second lock at 60 fps ends after about 180 frames, when the countdown
            // reaches 0 and the flag is cleared.
            this.UpdateAsObservable().Where(x => isEnemyDoorLock).Subscribe(x => {
                enemyDoorLockCountDown -= Time.deltaTime;
                if(enemyDoorLockCountDown <=0)
                {
                    enemyDoorLockCountDown = 0;
                    isEnemyDoorLock = false;
                }
            }).AddTo(this.gameObject);
        }

        public override void InteractStart()
        {
            if (!this.onInteract)
            {
                DoorExec();
            }
        }

        public void DoorExec(bool isEnemyOpen = false)
        {
            // The completion event fires before the lock check, so it still runs when a locked
            // door does not move.
            onInteractComplateEvent.Invoke();

            // Player calls are ignored while the lock remains. An enemy call always passes and
            // restarts the lock at 3 seconds, while a player call after the lock ends clears the
            // flag.
            if(!isEnemyOpen && enemyDoorLockCountDown > 0)
            {
                return;
            }

            isEnemyDoorLock = isEnemyOpen;
            if(isEnemyDoorLock)
            {
                enemyDoorLockCountDown = 3f;
            }
            // Kill leaves the target where it stopped, so a reversed tween starts from that
            // midpoint.
            if (sq != null)
            {
                sq.Kill();
            }

            sq = DOTween.Sequence();

            // isOpen and the layer change before the tween plays, so other code sees the new state
            // during the animation.
            if (!isOpen)
            {
                if (doorType == DOORTYPE.ROTATE)
                {
                    sq.Append(target.transform.DOLocalRotate(open, duration).SetEase(easeType));
                }
                else if (doorType == DOORTYPE.MOVE)
                {
                    sq.Append(target.transform.DOLocalMove(open, duration).SetEase(easeType));
                }
                else if (doorType == DOORTYPE.SCALE)
                {
                    sq.Append(target.transform.DOScale(open, duration).SetEase(easeType));
                }

                isOpen = true;
                layerTarget.layer = LayerMask.NameToLayer(openLayerName);

            }
            else
            {
                if (doorType == DOORTYPE.ROTATE)
                {
                    sq.Append(target.transform.DOLocalRotate(close, duration).SetEase(easeType));
                }
                else if (doorType == DOORTYPE.MOVE)
                {
                    sq.Append(target.transform.DOLocalMove(close, duration).SetEase(easeType));
                }
                else if (doorType == DOORTYPE.SCALE)
                {
                    sq.Append(target.transform.DOScale(close, duration).SetEase(easeType));
                }
                isOpen = false;
                layerTarget.layer = LayerMask.NameToLayer(closeLayerName);
            }

            // Opening makes the collider a trigger at once. Closing leaves it as it is until the
            // tween finishes.
            if (isOpen)
            {
                col.isTrigger = true;
            }

            // A sequence killed by a later call does not run OnComplete, so only the last tween's
            // end sets the tags and the collider.
            sq.OnComplete(() =>{
                UpdateTarg();
                col.isTrigger = isOpen;
            });
        }

        /// <summary>
        /// Kills any tween, snaps the target to its close value, makes the collider solid and
        /// retags the graph at once.
        /// </summary>
        public void SetCloseState()
        {
            if (sq != null)
            {
                sq.Kill();
            }
            if (doorType == DOORTYPE.ROTATE)
            {
                target.transform.localEulerAngles = close;
            }
            else if (doorType == DOORTYPE.MOVE)
            {
                target.transform.localPosition = close;
            }
            else if (doorType == DOORTYPE.SCALE)
            {
                target.transform.localScale = close;
            }

            isOpen = false;
            col.isTrigger = false;
            UpdateTarg();

        }


        /// <summary>
        /// ナビタグをオープンかクローズかで切り替える処理
        /// </summary>
        public void UpdateTarg()
        {
            // Covers the nodes inside the stored bounds. updatePhysics is set false below, so only
            // the tags change and walkability is not recalculated.
            Pathfinding.GraphUpdateObject guo = new GraphUpdateObject(bounds);

            int tag = 0;

            if (isOpen)
            {
                tag = openTag;
            }
            else
            {
                tag = closeTag;
            }

            // Tags above 31 are logged and skipped, which leaves the graph unchanged.
            if (tag > 31)
            {
                Debug.LogError("tag > 31");
                return;
            }
            guo.modifyTag = true;
            guo.setTag = tag;
            guo.updatePhysics = false;

            // The update goes to the active AstarPath instance, which must exist in the scene.
            AstarPath.active.UpdateGraphs(guo);
        }

        /// <summary>
        /// GetOpen and GetClose store the target's current rotation, position or scale, as chosen
        /// by doorType, into open or close.
        /// </summary>
        private void GetOpen()
        {
            if (doorType == DOORTYPE.ROTATE)
            {
                open = target.transform.localEulerAngles;
            }
            else if (doorType == DOORTYPE.MOVE)
            {
                open = target.transform.localPosition;
            }
            else if (doorType == DOORTYPE.SCALE)
            {
                open = target.transform.localScale;
            }
        }

        private void GetClose()
        {
            if (doorType == DOORTYPE.ROTATE)
            {
                close = target.transform.localEulerAngles;
            }
            else if (doorType == DOORTYPE.MOVE)
            {
                close = target.transform.localPosition;
            }
            else if (doorType == DOORTYPE.SCALE)
            {
                close = target.transform.localScale;
            }
        }

    }
}
