/*
 * Asset that holds a selectable object's localization keys for name, description and input help,
 * plus an optional custom reticle. Clone copies the ID, keys and reticle settings into a new
 * in-memory instance. DebugText writes the current translations of the three keys into the debug
 * fields; they go through the language manager, so they reflect BUG mode.
 */
using UnityEngine;

namespace EasySelect
{
    [CreateAssetMenu(fileName = "SelectorObjectData", menuName = "EasySelect/SelectorObjectData")]
    public class SelectorObjectData : ScriptableObject
    {
        public int selectorID;

        [I2.Loc.TermsPopupAttribute("")]
        public string nameKey;

        [I2.Loc.TermsPopupAttribute("")]
        public string infoKey;

        [I2.Loc.TermsPopupAttribute("")]
        public string inputHelpKey;

        public bool useCustomReticle = false;
        public Texture2D customReticle;

        public string debugText;
        public string debugInfoText;
        public string debugHelpText;

        public SelectorObjectData Clone()
        {
            // The instance is created from a type-name string, and the as cast gives null if that
            // name does not resolve to this type.
            SelectorObjectData _data = ScriptableObject.CreateInstance("SelectorObjectData") as SelectorObjectData;
            _data.selectorID = this.selectorID;
            _data.nameKey = this.nameKey;
            _data.infoKey = this.infoKey;
            _data.inputHelpKey = this.inputHelpKey;

            _data.useCustomReticle = this.useCustomReticle;
            _data.customReticle = this.customReticle;
            return _data;
        }

        public void DebugText()
        {
            debugText = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(nameKey);
            debugInfoText = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(infoKey);
            debugHelpText = SingletonMonoBehaviour<EasySelectLangManagerBase>.Instance.GetTranslation(inputHelpKey);
        }

    }
}
