/*
 * On Space, applies damageValue within damageRadius to the assigned RayfireRigid, centred on
 * damagePoint.
 */
using UnityEngine;

public class ApplyDamageScript : MonoBehaviour
{
    public RayFire.RayfireRigid rigid;
    public float damageValue = 50.0f;
    public float damageRadius = 2.0f;
    public Transform damagePoint;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && rigid != null)
        {
            // Stays at world origin (0,0,0) when no damagePoint is assigned.
            Vector3 applyPoint = Vector3.zero;
            if(damagePoint != null)
            {
                applyPoint = damagePoint.position;
            }

            rigid.ApplyDamage(damageValue, applyPoint, damageRadius);
        }
    }
}
