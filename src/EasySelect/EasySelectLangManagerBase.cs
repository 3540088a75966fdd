/*
 * Wraps I2 LocalizationManager lookups in a singleton, so that BUG mode can replace each
 * translated text with random characters. In BUG mode, Japanese text keeps its character count and
 * other languages are halved. For example, a 10-letter English string becomes 5 characters, and a
 * 5-letter one becomes 2 because of integer division.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace EasySelect
{
    public class EasySelectLangManagerBase : SingletonMonoBehaviour<EasySelectLangManagerBase>
    {
        public enum MODE { NOMAL, BUG }
        public MODE mode = MODE.NOMAL;

        public virtual string GetTranslation(string key)
        {
            string text = LocalizationManager.GetTranslation(key);
            if (mode == MODE.BUG)
            {
                // Null or empty translations are returned unchanged, even in BUG mode.
                if (text != null && !string.IsNullOrEmpty(text))
                {
                    if (LocalizationManager.CurrentLanguage == "Japanese")
                    {
                        text = CreateMozibake(text.Length);
                    }
                    else
                    {
                        text = CreateMozibake(text.Length / 2);
                    }
                }
            }
            return text;
        }


        /// <summary>
        /// lengスペース文字数の、文字化け文字列を作成して返す
        /// </summary>
        /// <returns></returns>
        public string CreateMozibake(int leng)
        {
            //文字列のサンプル
            string sampleText = "上←入力欄に文字化けさせたい文字を入力してください。↓「文字化けさせる／」を押します。生成された文字化け文字を「コピー」して使ってください。 そのままダイレクトにペイストすることもできます！";

            string mozibake = "";
            for (int i = 0; i < leng; i++)
            {
                // RandomAt on the sample text is called once per output character, so a leng of 0
                // or less returns an empty string.
                mozibake = mozibake + sampleText.RandomAt().ToString();
            }
            return mozibake;
        }

    }
}
