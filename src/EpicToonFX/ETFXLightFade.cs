/*
 * Fades the attached Light linearly from its starting intensity to zero over life seconds, then
 * removes the Light component if killAfterLife is set.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {
        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;
        private Light li;
        private float initIntensity;

        private void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }


        private void Update()
        {
            // Checked again each frame, so fading stops once the Light is removed.
            if (gameObject.GetComponent<Light>())
            {
                // Drops by a fixed share each frame: with intensity 2 and life 0.2, a 0.02 s frame
                // subtracts 0.2, so it reaches zero after about ten frames.
                li.intensity -= initIntensity * (Time.deltaTime / life);

                if (killAfterLife && li.intensity <= 0)
                {
                    Destroy(gameObject.GetComponent<Light>());
                }
            }
        }
    }
}
