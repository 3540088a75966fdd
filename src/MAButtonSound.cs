/*
 * Plays a Master Audio sound group each time the linked UI button is clicked. GetButton fills the
 * button from this object, and the click subscription ends with the GameObject.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using DarkTonic.MasterAudio;

public class MAButtonSound : MonoBehaviour
{
    public UnityEngine.UI.Button button;

    [SoundGroup]
    public string soundName;
    // Start is called before the first frame update
    void Start()
    {
        button.OnClickAsObservable().Subscribe(x =>
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound(soundName);
        }).AddTo(this.gameObject);
    }

    public void GetButton()
    {
        button = this.gameObject.GetComponent<UnityEngine.UI.Button>();
    }
}
