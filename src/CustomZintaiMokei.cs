/*
 * Picks which of two ZintaimokeiAI models to initialise. Start chooses OYAZI when the saved
 * OyaziFlg key holds 1 and DEFAULT otherwise, and Init then calls Init on the matching model
 * alone.
 */
using UnityEngine;
using UnityEngine.Serialization;

//ゴーストのスキンに使ってる人形モデル

public class CustomZintaiMokei : MonoBehaviour
{
    public enum MODE
    {
        DEFAULT,
        OYAZI
    }

    public MODE mokeiMode;

    public ZintaimokeiAI defaultMokei;

    public ZintaimokeiAI oyaziMokei;

    // Start is called before the first frame update
    void Start()
    {
        mokeiMode = MODE.DEFAULT;
        
        // KeyExists guards the load, so a missing key or any stored value other than 1 leaves
        // DEFAULT. Init depends on this having run first.
        if (ES3.KeyExists("OyaziFlg") && ES3.Load<int>("OyaziFlg") == 1)
        {
            mokeiMode = MODE.OYAZI;
        }
    }

    public void Init()
    {
        if (mokeiMode == MODE.DEFAULT)
        {
            defaultMokei.Init();
        }
        else if (mokeiMode == MODE.OYAZI)
        {
            oyaziMokei.Init();
        }
    }
}
