/*
 * Drives an enemy's voice every frame while the game is in PLAY state and the schedule lets the
 * enemy move. While the behavior tree's IsChase variable is true, the chase voice plays once per
 * chase. Otherwise the normal voice repeats with a random pause between clips. When the enemy may
 * not move, all sounds on this transform stop.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UniRx;
using UniRx.Triggers;
using System.Linq;

public class ZintaimokeiVoiceManager : MonoBehaviour
{

	public string voice = "MokeiVoice";
    public string voiceChase = "MokeiVoice";

    public ZintaimokeiAI mokei;
    public MokeiScheduleEvent schedule;

    public float voicePlayRandMin;
    public float voicePlayRandMax;
    public float voicePlayMarginTime;
    public bool voiceWait;
    public bool playChaseVoice;
	// Use this for initialization
	void Start ()
	{
		this.UpdateAsObservable ()
			.Where (x => SingletonMonoBehaviour<GameManager>.Instance.state == GameManager.GAME_STATE.PLAY)
			.Subscribe (x => {

				if (schedule.IsMove ()) {
					// IsChase must hold a bool, or the cast throws. playChaseVoice latches after
					// one play and is cleared only when the chase ends.
					if ((bool)mokei.bt.GetVariable ("IsChase").GetValue()) {
                        if (!MasterAudio.IsSoundGroupPlaying(voiceChase) && !playChaseVoice)
                        {
                            MasterAudio.PlaySound3DAtTransform(voiceChase, this.transform);
                            playChaseVoice = true;
                        }
                        

					} else {
                        playChaseVoice = false;
                        if (!MasterAudio.IsSoundGroupPlaying(voice) && !voiceWait)
                        {
                            // A pause is drawn once the previous clip has finished: with min 2 and
                            // max 5, a draw of 3.2 leaves about 3.2 seconds of silence, counted
                            // down in scaled frame time.
                            voicePlayMarginTime = UnityEngine.Random.Range(voicePlayRandMin,voicePlayRandMax);
                            voiceWait = true;
                        }


                        if (voicePlayMarginTime > 0 && voiceWait)
                        {
                            voicePlayMarginTime -= Time.deltaTime;
                            return;
                        }

                        if (!MasterAudio.IsSoundGroupPlaying(voice)  )
                        {
                            MasterAudio.PlaySound3DAtTransform (voice, this.transform);
                            voiceWait = false;
                        }
					}
				} else {
					MasterAudio.StopAllSoundsOfTransform (this.transform);
				}
			}).AddTo (this.gameObject);

	}
}
