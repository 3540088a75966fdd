/*
 * Fades an overlay image in and out after the player gives no movement or mouse input for waitTime
 * seconds. Update counts idle time and starts the fade sequence once the timer passes waitTime.
 * Any input resets the timer and stops the sequence.
 */
using UnityEngine;
using Rewired;
using UnityEngine.UI;
using DG.Tweening;

public class ScreenSaverManager : MonoBehaviour
{
    public string horizontalKey = "Horizontal";
    public string verticalKey = "Vertical";
    public string mouseXKey = "MouseX";
    public string mouseYKey = "MouseY";

    public Player _pl;

    public float waitTime = 60.0f;
    public float timerCount = 0.0f;

    public Image img;

    private bool isIdle;

    Sequence sq;

    // Start is called before the first frame update
    void Start()
    {
        _pl = ReInput.players.GetPlayer(0);
    }

    public void Show() {
        Stop();
        sq = DOTween.Sequence();
        // One cycle fades to 0.3 alpha over 3 s, holds for 5 s, then fades out over 3 s. It does
        // not repeat while idling continues, because isShow stays true.
        sq.Append(img.DOFade(0.3f, 3));
        sq.AppendInterval(5);
        sq.Append(img.DOFade(0f, 3));
        isShow = true;
    }

    public void Stop() {
        if(sq != null && sq.IsPlaying()) {
            sq.Kill();
        }

        // A zero-duration fade hides the image immediately.
        img.DOFade(0.0f, 0.0f);
        isShow = false;
    }

    [SerializeField]
    private bool isShow = false;

    // Update is called once per frame
    void Update()
    {
        // isIdle is true when all four axes read exactly zero.
        isIdle = false;
        if (_pl.GetAxisRaw(horizontalKey) == 0 && _pl.GetAxisRaw(verticalKey) == 0 && _pl.GetAxis(mouseXKey) == 0 && _pl.GetAxis(mouseYKey) == 0) {
            isIdle = true;
        }
        
        if (isIdle) {
            timerCount += Time.deltaTime;
        }else {
            // Any input resets the timer fully, so a waitTime of 60 needs 60 unbroken idle
            // seconds.
            timerCount = 0;
        }

        if(timerCount > waitTime) {
            if (!isShow) {
                Show();
            }
        }else {
            if (isShow) {
                Stop();
            }
        }
    }
}
