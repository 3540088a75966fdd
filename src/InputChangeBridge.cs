/*
 * Chooses one of three GameManager control maps from an inspector enum; Send applies it on call.
 */
using UnityEngine;

public class InputChangeBridge : MonoBehaviour
{
    public enum ControllType { LOADING,DEFAULT, EVENT }

    public ControllType controllType = ControllType.DEFAULT;


    void Start()
    {

    }

    /// <summary>
    /// Each enum value maps to exactly one GameManager setter.
    /// </summary>
    public void Send()
    {
        if (controllType == ControllType.LOADING)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapLoading();
        }
        else if(controllType == ControllType.DEFAULT)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapDefault();
        }
        else if(controllType == ControllType.EVENT)
        {
            SingletonMonoBehaviour<GameManager>.Instance.SetControllMapEvent();
        }
    }

}
