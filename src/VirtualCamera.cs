/*
 * A scene singleton that swaps between the main camera and a second virtual camera for cutscenes
 * and conversations. Entering hides the listed canvases, disables the main camera and turns off
 * player control. It places the virtual camera by parenting it with an offset, by copying a
 * target's pose, or by tweening from a start pose. Leaving reverses these steps at once, or after
 * tweening back to the main camera's pose. The private flag isVirtualCamera is the shared state.
 * Update keeps player control off while it is set, and every change of it fires the matching
 * UnityEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UniRx;

/// <summary>
/// シーンデモ用仮想カメラ参照クラス
/// </summary>
public class VirtualCamera : SingletonMonoBehaviour<VirtualCamera> {
    //仮想カメラ
    public Camera virtualCamera;
    //メインカメラ
    public Camera mainCam;
    //非表示にするキャンバス
    [SerializeField] public List<CanvasGroup> canvasList;
    //AudioListener
    public AudioListener mainListener;
    /// <summary>
    /// The listeners are switched only by the two listener methods and ChangeVirtualCamera; the
    /// other switches leave them as they are.
    /// </summary>
    public AudioListener virtuallistener;


    //イベント
    public UnityEvent virtualCameraEvent;
    public UnityEvent resetCameraEvent;

    //シーケンス
    Sequence sq;

    /// <summary>
    /// Copied from the virtual camera's own mask in Start.
    /// </summary>
    public int cullingMask;

    //エディタ
    [SerializeField] bool isVirtualCamera;

    void Start() {
        // The virtual camera starts off, so the main camera renders until a switch is requested.
        virtualCamera.enabled = false;
        isVirtualCamera = false;
        cullingMask = virtualCamera.cullingMask;

        // The flag is sampled every frame and an event fires only when the value differs. Setting
        // it true and back to false within one frame fires neither event.
        this.ObserveEveryValueChanged(_ => isVirtualCamera)
            .Subscribe(x => {
                if (x) {
                    virtualCameraEvent.Invoke();
                }
                else {
                    resetCameraEvent.Invoke();
                }
            }).AddTo(this.gameObject);
    }

    /// <summary>
    /// 仮想カメラに切り替える
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="offset"></param>
    /// <param name="showCursor"></param>
    public void ChangeParentVirtualCamera(Transform parent, Vector3 offset,bool showCursor = true) {
        // The camera is parented to the target, so it follows the target until a reset unparents
        // it; the offset is in the parent's local space.
        UpdateCanvas(false);
        isVirtualCamera = true;

        mainCam.enabled = false;
        virtualCamera.enabled = true;
        virtualCamera.transform.parent = parent;
        virtualCamera.transform.localPosition = Vector3.zero + offset;
        virtualCamera.transform.localEulerAngles = Vector3.zero;

        //プレイヤーの入力無効
        if (PlayerStateManager.Instance != null) {
            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.CursorVisible(showCursor);
        }
    }

    /// <summary>
    /// 仮想カメラに切り替える
    /// </summary>
    /// <param name="targetPoint"></param>
    /// <param name="showCursor"></param>
    public void ChangeVirtualCamera(Transform targetPoint,bool showCursor = true) {
        // The pose is copied once and the camera is not parented, so it stays put even if the
        // target moves.
        UpdateCanvas(false);
        isVirtualCamera = true;

        mainCam.enabled = false;
        // The main listener stays on and the virtual one off here. The listeners only swap if
        // ChangeVirtualAudioListener is called afterwards; calling it earlier would be undone.
        mainListener.enabled = true;
        virtualCamera.enabled = true;
        virtualCamera.transform.position = targetPoint.position;
        virtualCamera.transform.rotation = targetPoint.rotation;
        virtuallistener.enabled = false;

        //プレイヤーの入力無効
        if (PlayerStateManager.Instance != null) {
            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.CursorVisible(showCursor);
        }
    }

    /// <summary>
    /// 切り替えアニメーション付き仮想カメラ
    /// </summary>
    /// <param name="targetPoint"></param>
    /// <param name="tweenTime"></param>
    /// <param name="showCursor"></param>
    public void ChangeVirtualCameraTween(Transform targetPoint, Transform startPoint, float tweenTime,bool showCursor = true) {
        // The camera jumps to the start pose, then moves and turns to the target together over
        // tweenTime.
        UpdateCanvas(false);

        isVirtualCamera = true;
        mainCam.enabled = false;
        virtualCamera.enabled = true;
        virtualCamera.transform.position = startPoint.position;
        virtualCamera.transform.rotation = startPoint.rotation;

        if (sq != null) {
            // A running sequence is killed so two tweens never pull the camera at once.
            sq.Kill();
        }
        sq = DOTween.Sequence();
        // The end pose is read now, so later movement of the target is not followed.
        sq.Append(virtualCamera.transform.DOMove(targetPoint.transform.position, tweenTime));
        sq.Join(virtualCamera.transform.DORotate(targetPoint.transform.eulerAngles, tweenTime));
        sq.Play();

        if (PlayerStateManager.Instance != null) {
            PlayerStateManager.Instance.ControlInvalid();
            PlayerStateManager.Instance.CursorVisible(showCursor);
        }
    }


    /// <summary>
    /// 通常カメラに戻す
    /// </summary>
    public void ResetCamera(bool copyTransform = false, bool showCursor = false) {
        if (copyTransform) {
            // The copy happens before the switch, while the virtual camera still holds its final
            // pose.
            CopyVirtualCameraTransform();
        }

        UpdateCanvas(true);
        isVirtualCamera = false;
        
        virtualCamera.enabled = false;
        mainCam.enabled = true;
        // Unparenting ensures a later pose-copy switch is not moved by an earlier parent.
        virtualCamera.transform.parent = null;
        
        if (sq != null) {
            // Any running tween is stopped so it does not keep moving the camera after this
            // switch.
            sq.Kill();
            sq = null;
        }
        
        if (PlayerStateManager.Instance != null) {
            PlayerStateManager.Instance.ControlValid();
            // With the default showCursor of false the cursor is hidden again.
            PlayerStateManager.Instance.CursorVisible(showCursor);
        }
    }

    /// <summary>
    /// 通常カメラに戻す
    /// </summary>
    /// <param name="copyTransform"></param>
    public void ResetCameraTween(float tweenTime, bool copyTransform = false,bool showCursor = false) {
            
        if (sq != null) {
            // The previous sequence is killed without completing, so its OnComplete never runs and
            // cannot switch cameras early.
            sq.Kill();
            sq = null;
        }

        if (copyTransform) {
            // The copy runs before the tween is built, so the tween aims at the main camera's pose
            // after the copy.
            CopyVirtualCameraTransform();
        }
        
        sq = DOTween.Sequence();
        sq.Append(virtualCamera.transform.DOMove(mainCam.transform.position, tweenTime));
        sq.Join(virtualCamera.transform.DORotate(mainCam.transform.eulerAngles, tweenTime));
        sq.Play();

        // All switching back waits for the tween to finish. Until then the flag stays true and
        // player control stays off. If another switch kills this sequence first, none of this
        // runs.
        sq.OnComplete(()=> {
            UpdateCanvas(true);
            isVirtualCamera = false;
            
            virtualCamera.enabled = false;
            mainCam.enabled = true;
            virtualCamera.transform.parent = null;

            if (PlayerStateManager.Instance != null) {
                PlayerStateManager.Instance.ControlValid();
                PlayerStateManager.Instance.CursorVisible(showCursor);
            }
        });
    }

    public void SetFOV(float val = 60) {
        // Only the virtual camera's field of view changes; with no argument it is set to 60.
        virtualCamera.fieldOfView = val;
    }

    public void ChangeVirtualAudioListener() {
        // Exactly one listener is left enabled after each of these two methods.
        virtuallistener.enabled = true;
        mainListener.enabled = false;
    }

    public void ResetAudioListener() {
        virtuallistener.enabled = false;
        mainListener.enabled = true;
    }

    //キャンバスのオブジェクト
    public void UpdateCanvas(bool visible) {
        for (int i = 0;i < canvasList.Count;i++) {
            if (canvasList[i] != null) {
                if (visible == false) {
                    // Hidden canvases are fully transparent and also stop taking clicks and
                    // raycasts, so hidden UI cannot be pressed.
                    canvasList[i].alpha = 0;
                    canvasList[i].interactable = false;
                    canvasList[i].blocksRaycasts = false;
                }
                else {
                    canvasList[i].alpha = 1;
                    canvasList[i].interactable = true;
                    canvasList[i].blocksRaycasts = true;
                }
            }
            else {
                // A null entry is logged and skipped; the remaining canvases are still updated.
                Debug.LogError("Canvasのデータが空です");
            }
        }
    }

    //仮想カメラ切り替え中はプレイヤーの入力を無効
    public void Update() {
        if (isVirtualCamera) {
            if (PlayerStateManager.Instance != null) {
                // Control is disabled again every frame, overriding any other code that turns it
                // back on during virtual camera mode.
                PlayerStateManager.Instance.ControlInvalid();
            }
        }
    }

    /// <summary>
    /// MainCameraのTransform参照を返す
    /// </summary>
    /// <returns></returns>
    public Transform GetMainCameraTransform() {
        return mainCam.transform;
    }

    /// <summary>
    /// 仮想カメラ適用中のCameraのTransformをMainCamにコピーする
    /// </summary>
    public void CopyVirtualCameraTransform() {
        // Only the virtual camera's pitch is kept, as a world rotation; yaw and roll start at
        // zero. Example: virtual angles (20, 90, 5) give the main camera (20, 0, 0).
        mainCam.transform.eulerAngles = new Vector3(virtualCamera.transform.eulerAngles.x, 0, 0);
        mainCam.transform.SetLocalEulerAnglesY(0);
        mainCam.transform.SetLocalEulerAnglesZ(0);
    }

    public bool onVirtualCameraMode {
        get {
            // Read-only view of the flag, so outside code cannot change the mode without the
            // camera switch that goes with it.
            return isVirtualCamera;
        }
    }
}
