// Stand-in for Ignis (Ignis.FlammableObject): no fire simulation; holds the smoke size and counts
// the extinguish calls.
using UnityEngine;

namespace Ignis
{
    public class FlammableObject : MonoBehaviour
    {
        public float smokeParticleSize = 1f;
        public int extinguishCount;

        public void IncrementalExtinguish(Vector3 position, float radius, float strength)
        {
            extinguishCount++;
        }
    }
}
