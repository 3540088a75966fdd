/*
 * Prepares the title scene. When no default Easy Save file exists, it resets and saves settings
 * and writes them through saveRef. It then writes the pwrite and oyaziFlg values, fades the black
 * cover out after a 1 s delay, and turns Unity logging off.
 */
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleSceneSystem : MonoBehaviour
{
    public CanvasGroup blackView;

    // Start is called before the first frame update
    private void Start()
    {
        //設定ファイル
        if (ES3.FileExists() == false)
        {
            settingView.ResetValue();
            settingView.Save();
            
            saveRef.MakeSetting();
        }

        pwrite.Write();

        oyaziFlg.Write();

        //ブラックサーフェス消去演出
        blackView.DOFade(0, 0.5f).SetDelay(1f).OnComplete(() =>
        {
            // Deactivating the cover once it is invisible stops it from covering the title screen.
            blackView.gameObject.SetActive(false);
        });

        // This disables the default logger, which silences Debug.Log from every script for the
        // rest of the session.
        Debug.unityLogger.logEnabled = false;
    }

    public BRABETROSettingViewManager settingView;
    
    //設定書き込み用
    public SaveDataReflect saveRef;

    //強制スキップ設定書き込み用
    public PlayerprefsIntWrite pwrite;
    
    
    public PlayerprefsIntWrite oyaziFlg;

}
