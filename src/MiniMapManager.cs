/*
 * Switches the map view between a small minimap and a full-size map when Rewired player 0 presses
 * the keyCode action during GAME_STATE.PLAY. Each switch swaps which map object is active, sets
 * both map cameras to the same orthographic size and plays a sound; Start applies the small view
 * without sound.
 */
using DarkTonic.MasterAudio;
using Rewired;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class MiniMapManager : SingletonMonoBehaviour<MiniMapManager>
{
    private Player _pl;
    public string keyCode = "";
    //ミニマップとして使用
    public GameObject defaultMap;
    //すべてを表示するときに使用
    public GameObject fullsizeMap;

    public Camera minimapCam;
    public Camera minimapIconCam;

    public float defaultSize = 15f;
    public float fullSize = 80f;
    public string mapChangeSE;

    /// <summary>
    /// Only SetFull and SetDefault change this, and Toggle decides which view to show from it
    /// alone.
    /// </summary>
    private STATE state;

    public enum STATE
    { 
        DEFAULT,
        FULL
    }


    // Start is called before the first frame update
    void Start()
    {
        _pl = ReInput.players.GetPlayer(0);
        state = STATE.DEFAULT;
        SetDefault(false);
        this.UpdateAsObservable().Where(x => GameManager.Instance.state == GameManager.GAME_STATE.PLAY)
                                .Where(x => _pl.GetButtonDown(keyCode))
                                .Subscribe(x =>
                                {
                                    Toggle();
                                }).AddTo(this);
    }
    public void Toggle()
    {
        //ボタン押して切り替わるようにするだけ
        if (state == STATE.DEFAULT)
        {
            SetFull();
        }
        else if (state == STATE.FULL)
        {
            SetDefault();
        }
    }

    //全画面表示に変更
    private void SetFull(bool playSE = true)
    {
        defaultMap.SetActive(false);
        fullsizeMap.SetActive(true);

        // Orthographic size is half the visible height in world units, so 80 shows 160 units from
        // top to bottom against 30 at the default 15.
        minimapCam.orthographicSize = fullSize;
        minimapIconCam.orthographicSize = fullSize;
        state = STATE.FULL;

        if(playSE)
        PlaySE();
    }

    //ミニマップに変更
    private void SetDefault(bool playSE = true)
    {
        defaultMap.SetActive(true);
        fullsizeMap.SetActive(false);

        minimapCam.orthographicSize = defaultSize;
        minimapIconCam.orthographicSize = defaultSize;
        state = STATE.DEFAULT;
        if (playSE)
            PlaySE();
    }

    //SE再生
    private void PlaySE()
    {
        // Stopping earlier plays of the same sound first keeps rapid toggles from stacking it.
        MasterAudio.StopAllOfSound(mapChangeSE);
        MasterAudio.PlaySound(mapChangeSE);
    }
}
