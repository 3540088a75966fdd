/*
 * Sequence step that drives the VirtualCamera singleton according to type. NONE switches to
 * cameraPoint, PARENT attaches to cameraParent with offset, TWEEN moves from a start transform to
 * cameraPoint over tweenTime, and RESET returns to the normal camera, either tweened or directly.
 * The other three types also pick the virtual or normal audio listener, while RESET always
 * restores the normal one. Every type ends by setting the field of view. The Is...Mode helpers
 * only read type and startMainCamera.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
/*
 * バーチャルカメラ制御アクション
 * */
public class ActionVirtualCamera : AIAction
{

    /// <summary>
    /// Selects which of the fields below Exec uses.
    /// </summary>
    public enum ACTION_TYPE
    {
        NONE,
        TWEEN,
        PARENT,
        RESET,
    }
    public ACTION_TYPE type;
    public Transform cameraPoint;
    public bool startMainCamera;
    public Transform startPos;
    public Transform cameraParent;
    public Vector3 offset;
    public bool copyTransform;
    public bool isTweenReset;
    public float fov = 60;
    public float tweenTime = 1;
    public float resetTweenTime = 1;
    public bool virtualListenerMode;
    public bool showCursor;

    public override bool Exec(AIActionManager manager)
    {

            if (type != ACTION_TYPE.RESET)
            {
                if(type == ACTION_TYPE.NONE)
                {
                    // NONE uses only cameraPoint and showCursor.
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeVirtualCamera(cameraPoint, showCursor);
                }
                else if(type == ACTION_TYPE.PARENT)
                {
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeParentVirtualCamera(cameraParent, offset, showCursor);
                }
                else if( type == ACTION_TYPE.TWEEN)
                {
                    Transform startPoint = startPos;
                    // With startMainCamera the tween starts from the main camera's current
                    // transform, so startPos matters only when this is false.
                    if (startMainCamera)
                    {
                        startPoint = SingletonMonoBehaviour<VirtualCamera>.Instance.GetMainCameraTransform();
                    }
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeVirtualCameraTween(cameraPoint, startPoint, tweenTime, showCursor);
                }

                // Applies to NONE, PARENT and TWEEN alike.
                if (virtualListenerMode)
                {
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ChangeVirtualAudioListener();
                }
                else
                {
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ResetAudioListener();
                }
            }
            else
            {
                // copyTransform and showCursor are passed to both reset forms; resetTweenTime only
                // to the tweened one.
                if (isTweenReset)
                {
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ResetCameraTween(resetTweenTime, copyTransform, showCursor);
                }
                else
                {
                    SingletonMonoBehaviour<VirtualCamera>.Instance.ResetCamera(copyTransform, showCursor);
                }
                SingletonMonoBehaviour<VirtualCamera>.Instance.ResetAudioListener();
            }
            // Runs for every type, including RESET, so each step also sets fov, which defaults to
            // 60.
            SingletonMonoBehaviour<VirtualCamera>.Instance.SetFOV(fov);
        
        return true;
    }

    public override void Rename()
    {
        gameObject.name = "ActionVirtualCamera";
    }


    /// <summary>
    /// True for TWEEN and NONE, the two types that use cameraPoint.
    /// </summary>
    bool IsNomalMode()
    {
        if(type == ACTION_TYPE.TWEEN || type == ACTION_TYPE.NONE)
        {
            return true;
        }else
        {
            return false;
        }
    }
    bool IsTweenMode()
    {
        if (type == ACTION_TYPE.TWEEN )
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// True only for a TWEEN that starts from startPos.
    /// </summary>
    bool IsTweenMode2()
    {
        if (type == ACTION_TYPE.TWEEN && !startMainCamera)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool IsParentMode()
    {
        if (type == ACTION_TYPE.PARENT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    bool IsResetMode()
    {
        if (type == ACTION_TYPE.RESET)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
