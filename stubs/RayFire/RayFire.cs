// Stand-in for RayFire (RayFire): no fracturing; the rigid and bomb hold their settings and record
// that they were initialised, demolished, damaged or exploded.
using UnityEngine;

namespace RayFire
{
    public enum SimType
    {
        Dynamic
    }

    public enum DemolitionType
    {
        Runtime
    }

    public enum ObjectType
    {
        Mesh
    }

    public enum FadeType
    {
        Destroy
    }

    public class RayfireRigid : MonoBehaviour
    {
        public enum InitType
        {
            ByMethod
        }

        public class RFDamage
        {
            public bool enable;
            public float maxDamage = 100f;
            public float currentDamage;
        }

        public class RFFade
        {
            public bool onDemolition;
            public FadeType fadeType;
        }

        public InitType initialization;
        public SimType simulationType;
        public DemolitionType demolitionType;
        public ObjectType objectType;
        public RFDamage damage = new RFDamage();
        public RFFade fading = new RFFade();
        public bool initialized;
        public bool demolished;

        public void Initialize()
        {
            initialized = true;
        }

        public void Demolish()
        {
            // Only the flag is set here, while RayFire splits the object into fragments.
            demolished = true;
        }

        public void ApplyDamage(float damageValue, Vector3 damagePoint, float damageRadius)
        {
            // This only adds the value and ignores the point, the radius and damage.enable, while
            // RayFire demolishes once currentDamage reaches maxDamage.
            damage.currentDamage += damageValue;
        }
    }

    public class RayfireBomb : MonoBehaviour
    {
        public bool applyDamage;
        public float damageValue;
        public int explodeCount;

        public void Explode(float delay)
        {
            explodeCount++;
        }
    }
}
