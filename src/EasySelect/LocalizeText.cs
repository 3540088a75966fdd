/*
 * Fills a UI Text from a localization key through EasySelectLangManagerBase, so BUG mode applies
 * here too. It translates on enable and on Start when a key is set, and again on each
 * LocalizeTextUpdate message. Localize(string) also stores the key for later refreshes, and Reset
 * clears both text and key, which stops those refreshes.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace EasySelect
{
    public class LocalizeText : MonoBehaviour
    {
        public Text label;

        [I2.Loc.TermsPopup()]
        public string key;

        private string _currentLabelText = "";

        /// <summary>
        /// Holds the last text written by Localize or Reset, kept apart from label.text.
        /// </summary>
        public string currentLabelText
        {
            get { return _currentLabelText; }
        }
        private void OnEnable()
        {
            if (!string.IsNullOrEmpty(key))
            {
                Localize(key);
            }
        }
        void Start()
        {
            if (!string.IsNullOrEmpty(key))
            {
                Localize(key);
            }
            // The Where check is made when each message arrives, so a key set after Start is still
            // picked up.
            MessageBroker.Default.Receive<LocalizeTextUpdate>().Where(x => !string.IsNullOrEmpty(key)).Subscribe(x => {
                Localize(key);
            }).AddTo(this.gameObject);

        }

        public void Localize()
        {
            label.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(key);
            _currentLabelText = label.text;
        }
        public string Localize(string localizeKey)
        {

            label.text = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(localizeKey);
            _currentLabelText = label.text;
            key = localizeKey;
            return label.text;
        }

        public void Reset()
        {
            label.text = "";
            _currentLabelText = "";
            key = "";
        }

        private void GetText()
        {
            label = this.gameObject.GetComponent<Text>();
        }
    }
}
