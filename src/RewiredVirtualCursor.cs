/*
 * Places this RectTransform on the root canvas from a screen position, converting it through
 * whichever camera the VirtualCamera singleton marks as active. Start caches the canvas rect once
 * and hides the cursor group. When isJoystickConnect is set, Start also changes the calibration of
 * joystick 0. Controller events are subscribed in Awake only to log, and they are removed in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

// Moves a UI object (puck) using the mouse alone or a joystick/controller.
public class RewiredVirtualCursor : MonoBehaviour
{
    public Vector2 lastScreenPos = Vector2.zero;
    private RectTransform canvasRectTransform;
    /// <summary>
    /// A struct copy taken in Start, so later canvas resizes do not reach the position math.
    /// </summary>
    private Rect rootCanvasRect;
    public bool isJoystickConnect;
    void Start()
    {
        // Store references to the canvas, it's RectTransform and it's rect size
        // Get the RectTransform from the root canvas (self transform object is a child of the canvas)
        canvasRectTransform = this.transform.root.GetComponentInChildren<Canvas>().GetComponent<RectTransform>();


        // Get the rect from the rect transform
        rootCanvasRect = canvasRectTransform.rect;

        // The cursor group starts invisible.
        cg.alpha = 0;

        if (isJoystickConnect)
        {
            // ジョイスティックのキャリブレーションのデータ明示
            var calibrationMap = ReInput.controllers.GetJoystick(0).calibrationMap;
            for (int i = 0; i < calibrationMap.axisCount; i++)
            {
                Debug.Log(calibrationMap.GetAxis(i).calibratedMax + "/" + calibrationMap.GetAxis(i).calibratedMin);
                // Every axis gets a 0.1 dead zone with range calibration turned on.
                calibrationMap.GetAxis(i).deadZone = 0.1f;
                calibrationMap.GetAxis(i).applyRangeCalibration = true;
            }
        }
    }
    public void OnScreenPositionChanged(Vector2 screenPosition)
    {
        // ViewportPoint で扱う座標を設定する
        Vector2 viewportPosition = Vector2.zero;

        // マニュアルで仮想カメラ使っていない状態
        if (SingletonMonoBehaviour<VirtualCamera>.Instance == null)
        {
            // With no VirtualCamera singleton, Camera.main is used.
            viewportPosition = Camera.main.ScreenToViewportPoint(screenPosition);
        }
        // ゲームで使用するカメラの設定がmainCamの時
        else if (!SingletonMonoBehaviour<VirtualCamera>.Instance.onVirtualCameraMode)
        {
            viewportPosition = SingletonMonoBehaviour<VirtualCamera>.Instance.mainCam.ScreenToViewportPoint(screenPosition);
        }
        // ゲームで使用するカメラがVirtualなら
        else
        {
            viewportPosition = SingletonMonoBehaviour<VirtualCamera>.Instance.virtualCamera.ScreenToViewportPoint(screenPosition);
        }

        // Stores the raw screen position, not the converted canvas position.
        lastScreenPos = screenPosition;

        // Calculate the screen position relative to the Canvas
        viewportPosition.x *= rootCanvasRect.width;
        // Example: a 1920×1080 canvas with pivot y 0.5 and viewport (0.5, 0.25) gives x = 960 and
        // y = 270 − 1080 = −810.
        viewportPosition.y = viewportPosition.y * rootCanvasRect.height - (canvasRectTransform.pivot.y * rootCanvasRect.height) * 2;

        (this.transform as RectTransform).anchoredPosition = viewportPosition;
    }

    public void Reset()
    {
        // Puts the cursor at anchored position zero.
        Vector2 viewportPosition = Vector2.zero;
        (this.transform as RectTransform).anchoredPosition = viewportPosition;
    }

    void Awake()
    {
        // Subscribe to controller connection events
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        // These are static events, so the matching removal in OnDestroy keeps them from calling
        // into a destroyed object.
        ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
        ReInput.ControllerPreDisconnectEvent += OnControllerPreDisconnect;
    }

    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log("コントローラーが接続されました! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }

    private void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log("コントローラーが切断された! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }

    private void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args)
    {
        Debug.Log("コントローラーの接続を解除している! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }

    void OnDestroy()
    {
        // Unsubscribe from events
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
        ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
        ReInput.ControllerPreDisconnectEvent -= OnControllerPreDisconnect;
    }
    public CanvasGroup cg;
}
