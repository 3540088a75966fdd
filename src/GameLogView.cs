/*
 * Shows short item and custom messages in a capped log list that shrinks on a timer. Start
 * subscribes to inventory change messages and turns each create, drop, throw or use into a log
 * line. It also watches the child count of logRoot every frame and shows the background image only
 * while a line exists. Each Show method builds its text from the item's translated name. Japanese
 * puts the verb after the name; other languages put it before. AddLog makes the entry, trims the
 * oldest lines and gives the entry its removal time.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using EasySelect;

public class GameLogView : SingletonMonoBehaviour<GameLogView>
{
    /// <summary>
    /// logMax caps the lines kept before trimming, and logRemoveTime is the seconds each entry
    /// gets.
    /// </summary>
    public int logMax = 3;
    public float logRemoveTime = 3f;

    public GameLogData logDataPrefab;

    public Transform logRoot;

    Image bgimg;

    void Start()
    {
        BGImgEnabled(false);

        // アイテムの入手ログを出す
        MessageBroker.Default.Receive<EasySelectInventoryItemValueChange>()
          .Subscribe(x => {

              // Messages with a null itemData, or with any other mode, add no line.
              if (x.mode == EasySelectInventoryItemValueChange.MODE.CREATE)
              {
                  if (x.itemData != null)
                  {
                      ShowItemGetLog(x.itemData);
                  }
              }
              else if (x.mode == EasySelectInventoryItemValueChange.MODE.DROP || x.mode == EasySelectInventoryItemValueChange.MODE.THROW)
              {
                  if (x.itemData != null)
                  {
                      ShowItemDropLog(x.itemData);
                  }

              }
              else if (x.mode == EasySelectInventoryItemValueChange.MODE.USE)
              {
                  if (x.itemData != null)
                  {
                      ShowItemUSELog(x.itemData);
                  }
              }
              
          }).AddTo(this.gameObject);


        // Polled each frame, so lines that remove themselves also turn the background off once the
        // count reaches zero.
        this.ObserveEveryValueChanged(x => logRoot.childCount)
            .Subscribe(x => {

                if (x == 0)
                {
                    BGImgEnabled(false);
                }
                else
                {
                    BGImgEnabled(true);
                }

               
                
                
            
            }).AddTo(this.gameObject);




    }

    void BGImgEnabled(bool val)
    {
        // The Image is looked up again on each call until one is found. Without one on logRoot,
        // the call does nothing.
        if (bgimg == null)
        {
            bgimg = logRoot.GetComponent<Image>();
        }

        if (bgimg != null)
        {
            bgimg.enabled = val;
        }
    }



    public void AddLog(string logText)
    {

        // With logMax 3 and four lines shown, children 0 to 2 are destroyed, leaving the newest
        // line and the one added below. Destroy is deferred, so childCount stays high until the
        // frame ends.
        if (logRoot.childCount > logMax)
        {
            for(int i=0;i< logMax; i++)
            {
                Destroy(logRoot.GetChild(i).gameObject);
            }
        }

        var log = Instantiate(logDataPrefab);
        // The parent is assigned without resetting local position, so layout on logRoot places the
        // entry. Only the scale is reset.
        log.gameObject.transform.parent = logRoot;
        log.gameObject.transform.localScale = Vector3.one;

        // RemoveTimerSet takes logRemoveTime, so each entry gets the same time from the moment it
        // is added.
        log.RemoveTimerSet(logRemoveTime);


        log.logText.text = logText;

    }

    //入手ログを作る
    public void ShowItemGetLog(EasySelectInventoryData itemData)
    {
        string logText = "";

        // The name is translated from the item's nameKey before the language check, so both
        // branches use the same text.
        string name = EasySelectLangManagerBase.Instance.GetTranslation(itemData.selectorData.nameKey);


        if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            // Outside NOMAL mode the verb is replaced by CreateMozibake output of the given length.
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", name, "を拾った");
            else
                logText = string.Format("{0}{1}", name, EasySelectLangManagerBase.Instance.CreateMozibake(4));

        }
        else
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", "GET ", name);
            else
                logText = string.Format("{0}{1}", EasySelectLangManagerBase.Instance.CreateMozibake(4), name);



        }


        AddLog(logText);

    }

    public void ShowItemDropLog(EasySelectInventoryData itemData)
    {
        string logText = "";

        // The drop log uses the same name and language rules as the get log, with its own verb.
        string name = EasySelectLangManagerBase.Instance.GetTranslation(itemData.selectorData.nameKey);

        if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", name, "を捨てた");
            else
                logText = string.Format("{0}{1}", name, EasySelectLangManagerBase.Instance.CreateMozibake(4));

        }
        else
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", "DROP ", name);
            else
                logText = string.Format("{0}{1}", EasySelectLangManagerBase.Instance.CreateMozibake(5), name);



        }


        AddLog(logText);



    }

    public void ShowItemUSELog(EasySelectInventoryData itemData)
    {
        string logText = "";

        // Use follows the same pattern as get and drop, with its own verb.
        string name = EasySelectLangManagerBase.Instance.GetTranslation(itemData.selectorData.nameKey);

        if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", name, "を使用した");
            else
                logText = string.Format("{0}{1}", name, EasySelectLangManagerBase.Instance.CreateMozibake(4));

        }
        else
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", "USE ", name);
            else
                logText = string.Format("{0}{1}", EasySelectLangManagerBase.Instance.CreateMozibake(6), name);



        }


        AddLog(logText);

    }

    public void ShowItemEquipLog(EasySelectInventoryData itemData)
    {
        string logText = "";

        // Equip follows the same pattern, with its own verb.
        string name = EasySelectLangManagerBase.Instance.GetTranslation(itemData.selectorData.nameKey);


        if (I2.Loc.LocalizationManager.CurrentLanguage == "Japanese")
        {
            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", name, "を装備した");
            else
                logText = string.Format("{0}{1}", name, EasySelectLangManagerBase.Instance.CreateMozibake(5));

        }
        else
        {
            logText = string.Format("{0}{1}", "Equip ", name);

            if (EasySelectLangManagerBase.instance.mode == EasySelectLangManagerBase.MODE.NOMAL)
                logText = string.Format("{0}{1}", "Equip ", name);
            else
                logText = string.Format("{0}{1}", EasySelectLangManagerBase.Instance.CreateMozibake(7), name);



        }


        AddLog(logText);
    }


    public void ShowCustomLog(string key)
    {
        // The key is translated by the language manager, so the log shows the text for the current
        // language.
        string text = EasySelectLangManagerBase.Instance.GetTranslation(key);
        AddLog(text);
    }


}
