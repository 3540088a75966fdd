/*
 * Invokes execEvent once when the ES3 int stored under key equals value. The check runs on Start
 * if autoPlay is set, or on each Exec call.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerprefsIntAction : PlayerprefsBase
{
    public int value;

    public bool autoPlay = false;
    public UnityEvent execEvent;

    private bool isExec = false;

    // Use this for initialization
    void Start()
    {
        isExec = false;
        if (autoPlay) {
            Exec();
        }
    }

    public void Exec() {
        if (isExec) return;  //すでに実行済みなら処理しない

        if (!ES3.KeyExists(key)) {
            //指定したKeyが見つからなかった
            return;
        }

        // 指定した値と一致したのでEvent実行 
        if (ES3.Load<int>(key, value) == value) {
            isExec = true;
            execEvent.Invoke();
        }
    }
}
