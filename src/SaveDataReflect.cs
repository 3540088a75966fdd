/*
 * Pushes the values held by the settings panel into the running game: language, camera mouse speed
 * and inversion, shadow quality, post-processing weight, texture limit, VSync, window mode and
 * resolution, audio levels, help actions and minimap rotation. Each value comes from
 * BRABETROSettingViewManager by category, where a missing category reads as 0. The mapping from
 * numbers to effects lives in the if chains of MakeSetting. MakeSetting ends by publishing
 * LocalizeTextUpdate, so localized labels refresh after the language change.
 */
using I2.Loc;
using UniRx;
using UnityEngine;
using EasySelect;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using DarkTonic.MasterAudio;
using DunGen;

/// <summary>
/// セーブデータ反映
/// システム的な設定の反映
/// </summary>
public class SaveDataReflect : MonoBehaviour
{
    public BRABETROSettingViewManager settingView;
    public MouseLookRewired playerCamera;
    public Volume volume;

    public AudioMixer mixer;
    public AIActionManager[] showHelpAction;
    public MinimapCameraController minimap;

    void Start()
    {
    }

    /// <summary>
    /// 設定クラスから設定を反映させる
    /// </summary>
    public void MakeSetting() {
        // 言語
        {
            var languageValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.Language);
            // Only 1 selects Japanese; 0 and any other value give English.
            if (languageValue == 0)
            {
                LocalizationManager.CurrentLanguage = "English";
            }
            else if (languageValue == 1)
            {
                LocalizationManager.CurrentLanguage = "Japanese";
            }
            else {
                LocalizationManager.CurrentLanguage = "English";
            }
        }
    
        // マウス
        {
            var mouseXSpeed = settingView.GetValueFloat(BRABETROSettingDataBase.CATEGORY.MouseXSpeed);
            var mouseYSpeed = settingView.GetValueFloat(BRABETROSettingDataBase.CATEGORY.MouseYSpeed);
            // A speed of 0, which is also what a missing category or a button without a float
            // value returns, becomes 0.1 rather than passing zero sensitivity to the camera.
            if (mouseXSpeed == 0)
            {
                mouseXSpeed = 0.1f;
            }
            if (mouseYSpeed == 0)
            {
                mouseYSpeed = 0.1f;
            }

            var mouseXInvert = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.MouseXInvert);
            var mouseYInvert = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.MouseYInvert);

            if (playerCamera != null)
            {
                playerCamera.inversionX = false;
                playerCamera.inversionY = false;
                // A saved 0 turns inversion on; both flags are cleared first, so any other value
                // leaves them off.
                if (mouseXInvert == 0)
                {
                    playerCamera.inversionX = true;
                }
                if (mouseYInvert == 0)
                {
                    playerCamera.inversionY = true;
                }

                playerCamera.lateralSensitivity = mouseXSpeed;
                playerCamera.verticalSensitivity = mouseYSpeed;
            }
        }

        // シャドウ
        {
            var shadowValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.Shadow);
            // 0 is all shadows, 1 hard only, 2 none; any other value keeps the current quality
            // setting.
            if (shadowValue == 0)
            {
                UnityEngine.QualitySettings.shadows = ShadowQuality.All;
            }
            else if (shadowValue == 1)
            {
                UnityEngine.QualitySettings.shadows = ShadowQuality.HardOnly;
            }
            else if (shadowValue == 2)
            {
                UnityEngine.QualitySettings.shadows = ShadowQuality.Disable;
            }
        }

        // ポストエフェクト
        {
            var postEffectValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.PostEffect);
            // 0 gives the volume full weight and 1 none; other values leave the weight as it was.
            if (postEffectValue == 0)
            {
                volume.weight = 1.0f;
            }
            else if (postEffectValue == 1){
                volume.weight = 0.0f;
            }
        }

        // テクスチャ解像度
        {
            // The saved value goes straight to masterTextureLimit, where 0 is full resolution and
            // each step halves it.
            QualitySettings.masterTextureLimit = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.TextureSetting);
        }

        // VSYNC
        {
            var vSyncValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.VSync);
            // 0 syncs to every vertical blank; any other value turns VSync off.
            if (vSyncValue == 0)
            {
                QualitySettings.vSyncCount = 1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
        }

        // スクリーン
        {
            var screenType = FullScreenMode.ExclusiveFullScreen;
            var screenValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.WindowMode);
            // 0 is exclusive fullscreen; any other value is windowed.
            if (screenValue == 0)
            {
                screenType = FullScreenMode.ExclusiveFullScreen;
            }
            else
            {
                screenType = FullScreenMode.Windowed;
            }

            var screenResolutionValue = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.Resolution);
            // Indices map to fixed sizes in this order: 960x540, 1280x720, 1600x900, 1366x768,
            // 1920x1080, each asking for 60 Hz; other values leave the resolution unchanged.
            if (screenResolutionValue == 0)
            {
                Screen.SetResolution(960, 540, screenType, 60);
            }
            else if (screenResolutionValue == 1)
            {
                Screen.SetResolution(1280, 720, screenType, 60);
            }
            else if (screenResolutionValue == 2)
            {
                Screen.SetResolution(1600, 900, screenType, 60);
            }
            else if (screenResolutionValue == 3)
            {
                Screen.SetResolution(1366, 768, screenType, 60);
            }
            else if (screenResolutionValue == 4)
            {
                Screen.SetResolution(1920, 1080, screenType, 60);
            }
        }

        // BGM, SE
        {
            var bgmVolume = settingView.GetValueFloat(BRABETROSettingDataBase.CATEGORY.BGMVolume);
            var seVolume = settingView.GetValueFloat(BRABETROSettingDataBase.CATEGORY.SEVolume);

            if (MasterAudio.Instance != null)
            {
                // The SE value drives the MasterAudio master level and the BGM value the playlist
                // level; both are skipped when no MasterAudio instance exists.
                MasterAudio.MasterVolumeLevel = seVolume;
                MasterAudio.PlaylistMasterVolume = bgmVolume;
            }

            if (mixer != null)
            {
                // The mixer's Voice and SE parameters both take the SE value in decibels.
                mixer.SetFloat("Voice", ConvertVolumeToDb(seVolume));
                mixer.SetFloat("SE", ConvertVolumeToDb(seVolume));
            }
        }

        // HelpMessage
        {
            var val = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.HelpMessage);
            if (showHelpAction != null)
            {
                // 0 enables every assigned help action; any other value disables them.
                if (val == 0)
                {
                    HelpActionUpdate(true);
                }
                else
                {
                    HelpActionUpdate(false);
                }
            }
        }

        // MapRotation
        {
            var val = settingView.GetValue(BRABETROSettingDataBase.CATEGORY.MapRot);
            if (minimap != null)
            {
                // 0 turns minimap rotation on; any other value turns it off.
                if (val == 0)
                {
                    minimap.RotateEnabled(true);
                }
                else
                {
                    minimap.RotateEnabled(false);
                }
            }
        }

        var update = new LocalizeTextUpdate();
        // Published last, so listeners such as BRABETROSettingButton retranslate with the language
        // set above.
        MessageBroker.Default.Publish(update);
    }

    public void HelpActionUpdate(bool val) {
        if (showHelpAction != null)
        {
            for (int i = 0; i < showHelpAction.Length; i++)
            {
                if (showHelpAction[i] != null)
                {
                    showHelpAction[i].isExec = val;
                }
            }
        }
    }

    /// <summary>
    /// 音声用
    /// dB変換
    /// </summary>
    /// <param name="volume"></param>
    /// <returns></returns>
    public float ConvertVolumeToDb(float volume)
    {
        // Maps a 0..1 linear volume to decibels as 20·log10(v), held in -80..0. For 0.5 that is
        // about -6 dB. For 0 the log gives negative infinity, which is clamped to -80, and values
        // above 1 are clamped to 1, giving 0 dB.
        return Mathf.Clamp(Mathf.Log10(Mathf.Clamp(volume, 0f, 1f)) * 20f, -80f, 0f);
    }
}
