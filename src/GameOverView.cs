/*
 * Shows the game-over screen when a PlayerLife message reports death. Show turns on the screen,
 * stops all MasterAudio sound for the game-over playlist, mutes the live audio and disables the
 * enemy. After ten seconds of unscaled time it shows fakeAdManager's confirm window with the
 * cursor. QuitGame blocks input and plays the quit action.
 */
using UnityEngine;
using UniRx;
using EasySelect;
using UnityEngine.UI;
using UnityEngine.Audio;
using DarkTonic.MasterAudio;

public class GameOverView : MonoBehaviour
{
    public CanvasGroup gameOverView;

    public Button retryButton;

    public Button quitButton;

    // ▼ フェイク広告マネージャー
    public VideoCMManager fakeAdManager;


    public AIActionManager gameoverAction;
    public AIActionManager quitAction;

    public AudioMixer mixer;

    void Start()
    {
        

        Hide();

        // Every message with isDead set calls Show, which starts another ten-second timer each
        // time.
        MessageBroker.Default.Receive<PlayerLife>()
            .Where(x => x.isDead)
            .Subscribe(x => {

                Show();


            }).AddTo(this.gameObject);


        



    }


    public void Show()
    {
        gameOverView.blocksRaycasts = true;
        gameOverView.interactable = true;
        gameOverView.alpha = 1;
        // Sets the mixer's exposed SE parameter to 0.
        mixer.SetFloat("SE", 0);
        
        MasterAudio.StopEverything();
        MasterAudio.StartPlaylist("GameOverBGM");


        SingletonMonoBehaviour<SportsDayLiveManager>.Instance.liveAudio.mute = true;
        
        SingletonMonoBehaviour<EnemyManager>.Instance.enemy.gameObject.SetActive(false);

        gameoverAction.Play();

        // リトライページへ（フェイク広告へ）
        Observable.Timer(System.TimeSpan.FromSeconds(10), Scheduler.MainThreadIgnoreTimeScale)
            .Subscribe(_ =>
            {

                MasterAudio.StopAllPlaylists();
                // フェイク広告へ
                fakeAdManager.ShowConfirmWindow();
                SingletonMonoBehaviour<PlayerStateManager>.Instance.CursorVisible(true);
            }).AddTo(this);


    }
    public void Hide()
    {

        gameOverView.blocksRaycasts = false;
        gameOverView.interactable = false;
        gameOverView.alpha = 0;
    }


    public void QuitGame()
    {
        // The view stays at full alpha; only its input is turned off.
        gameOverView.blocksRaycasts = false;
        gameOverView.interactable = false;
        quitAction.Play();
    }



}
