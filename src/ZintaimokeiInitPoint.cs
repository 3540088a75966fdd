/*
 * Copies this object's world position and rotation onto the target.
 */
using UnityEngine;

public class ZintaimokeiInitPoint : SingletonMonoBehaviour<ZintaimokeiInitPoint>
{    
    public void SetInitPos(GameObject target)
    {
        target.transform.position = this.transform.position;
        target.transform.eulerAngles = this.transform.eulerAngles;
    }
}
