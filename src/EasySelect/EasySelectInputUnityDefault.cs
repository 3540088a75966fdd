/*
 * Polls the left mouse button each frame and calls OnKeyDown every frame while it is held,
 * otherwise OnKeyUp; when input is disabled, an active press is released once.
 */
using SensorToolkit;
using UnityEngine;


namespace EasySelect
{

    public class EasySelectInputUnityDefault : EasySelectInputBase
    {

        private void Update()
        {
            if (!inputEnabled)
            {
                if (isPress)
                {
                    OnKeyUp();
                }
                return;
            }
            if (Input.GetMouseButton(0))
            {
                OnKeyDown();
            }
            else
            {
                OnKeyUp();
            }

        }

    }
}
