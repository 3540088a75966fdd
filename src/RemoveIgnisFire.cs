using UnityEngine;

using Ignis;

public class RemoveIgnisFire : MonoBehaviour
{
    public FlammableObject fo;

    public GameObject fireStartPoint;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void LostFire() {
        // Extinguishes around this object's position with both arguments at 10, then sets the
        // smoke particle size to zero.
        fo.IncrementalExtinguish(gameObject.transform.position, 10.0f, 10.0f);
        fo.smokeParticleSize = 0;
    }
}
