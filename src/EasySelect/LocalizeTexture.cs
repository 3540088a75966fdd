/*
 * Sets a SpriteRenderer to the Japanese sprite when the current I2 language is Japanese, and to
 * the default sprite otherwise. This runs at Start and on every LocalizeTextUpdate message.
 */
using UniRx;
using UnityEngine;

namespace EasySelect
{
    public class LocalizeTexture : MonoBehaviour
    {

        public SpriteRenderer sprite;
        public Sprite imgDefault;
        public Sprite imgJa;



        // Start is called before the first frame update
        void Start()
        {
            Localize();
            MessageBroker.Default.Receive<LocalizeTextUpdate>().Subscribe(x => {
                Localize();
            }).AddTo(this.gameObject);
        }

        public void Localize()
        {
            if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
            {
                sprite.sprite = imgJa;
                return;
            }
            sprite.sprite = imgDefault;
        }
    }
}
