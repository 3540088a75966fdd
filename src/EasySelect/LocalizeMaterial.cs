/*
 * Swaps a renderer's material array between the Japanese set and the default set, according to the
 * current I2 language. This happens at Start and again whenever a LocalizeTextUpdate message is
 * published.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace EasySelect
{
    public class LocalizeMaterial : MonoBehaviour
    {

        public Renderer targetMesh;
        public Material[] defaultMaterials;
        public Material[] jaMaterials;


        // Start is called before the first frame update
        void Start()
        {
            Localize();
            MessageBroker.Default.Receive<LocalizeTextUpdate>().Subscribe(x => {
                Localize();
            }).AddTo(this.gameObject);
        }

        public  void Localize()
        {
            if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
            {
                targetMesh.materials = jaMaterials;
                return;
            }
            targetMesh.materials = defaultMaterials;
        }
    }
}
