/*
 * Chooses each frame between the OS mouse cursor and a virtual gamepad cursor, driven by the
 * isShowCursor flag that UpdateCursor sets.
 */
using UnityEngine;

/// <summary>
/// カーソル管理
/// </summary>
public class BRABETROCursorManager : MonoBehaviour
{
    [SerializeField]
    private bool isShowCursor;
    public bool IsShowCursor {
        get { return this.isShowCursor;}
    }
    public bool useCustomCursor;
    public Texture2D customCursor;
    public Vector2 customCursorOffset;

    public RewiredVirtualCursor virtualCursor;

    void Start()
    {
    }

    public void UpdateCursor(bool showCursor) {
        isShowCursor = showCursor;
        virtualCursor.gameObject.SetActive(showCursor);
        ApplyCursor();
    }

    private void ApplyCursor() {
        // Gamepad mode needs both an assigned virtual cursor and a connected joystick; the virtual
        // cursor is then shown and the OS cursor is hidden and locked instead.
        if (isShowCursor && IsGamePadMode())
        {
            VirtualCursorVisivle(true);
            return;
        }
        VirtualCursorVisivle(false);

        if (isShowCursor)
        {
            Cursor.lockState = CursorLockMode.None;
        }
        else {
            Cursor.lockState = CursorLockMode.Locked;
        }
        Cursor.visible = isShowCursor;
        // The custom texture is set again on every visible frame, since Update calls ApplyCursor
        // each frame.
        if (Cursor.visible && useCustomCursor && customCursor != null) {
            Cursor.SetCursor(customCursor, customCursorOffset, CursorMode.Auto);
        }
    }
    private void VirtualCursorVisivle(bool value) {
        if (virtualCursor != null) {
            if (!value)
            {
                virtualCursor.cg.alpha = 0.0f;
                return;
            }

            virtualCursor.cg.alpha = 1.0f;
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
    }
    private bool IsGamePadMode() { 
        return virtualCursor != null && virtualCursor.isJoystickConnect;
    }
    void Update()
    {
        // Reapplying every frame lets a joystick connecting or disconnecting switch cursors
        // without another UpdateCursor call.
        ApplyCursor();
    }

}
