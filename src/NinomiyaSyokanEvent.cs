/*
 * Drives a summon cycle for NinomiyaBossAI enemies. Summon spawns createValue prefabs at the first
 * create points' effect poses and moves the state from NONE to SUMMON_INIT. SummonInit moves it to
 * SUMMON_MOVE and inits each AI. An Update stream then waits until every spawned AI is dead, stops
 * the shot action, plays the end action, deletes the AIs and returns to NONE. The first shot
 * notice from each spawn plays shotAction.
 */
using System.Collections.Generic;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

/// <summary>
/// NinomiyaBossAIに処理を命令するくん
/// </summary>
public class NinomiyaSyokanEvent : MonoBehaviour
{
    public GameObject ninomiyaPrefab;

    public List<NinomiyaSyokanCreatePoint> createPointList;
    public GameObject effectSummon;

    public List<NinomiyaBossAI> aiList;

    /// <summary>
    /// Used as an index count into createPointList, so it must not exceed that list's size.
    /// </summary>
    public int createValue = 1;

    public STATE currentState = STATE.NONE;

    public AIActionManager shotAction;
    public AIActionManager endAction;


    public enum STATE {
        NONE,
        SUMMON_INIT,    //まだウロウロして無い時
        SUMMON_MOVE   //ウロウロしてる時　暴れてる場所に飛んでくる
    }

    void Awake()
    {
        
    }

    void Start()
    {
        //全部のモデルが死んでいる、ステートがINITの間は行動しない時は、ステート変更と待機AI再生
        this.UpdateAsObservable()
            .Where(x=>currentState == STATE.SUMMON_MOVE)
            .Where(x=>IsBrakeALL() == true)
            .Subscribe(x=> {
                if (shotAction != null)
                {
                    shotAction.Cansel();
                }
                // endAction is called without a null check, unlike shotAction.
                endAction.Play();
                // Deleting and clearing the list lets the next Summon start from an empty roster.
                ResetAI();
                currentState = STATE.NONE;
            })
            .AddTo(this.gameObject);
    }

    /// <summary>
    /// AIをリセットする
    /// </summary>
    void ResetAI() {
        for (int ai_counter = 0; ai_counter < aiList.Count; ai_counter++) {
            aiList[ai_counter].DeleteObject();
        }
        aiList.Clear();
    }

    /// <summary>
    /// 予告エフェクト表示
    /// </summary>
    public void ShowEffect() {
        // Shows only the first createValue points, while HideEffect hides every point.
        for (int create_counter = 0; create_counter < createValue; create_counter++) {
            createPointList[create_counter].ShowEffect();
        }
    }

    /// <summary>
    /// ニノミヤさん生成
    /// </summary>
    void CreateObject() {
        for (int create_counter = 0; create_counter < createValue; create_counter++) {
            GameObject g_obj = Instantiate(ninomiyaPrefab);
            NinomiyaBossAI ai = g_obj.GetComponent<NinomiyaBossAI>();
            aiList.Add(ai);
            // Spawns at the effect object's pose, which ShowEffect snaps to the point, so
            // ShowEffect should run before Summon.
            g_obj.transform.position = createPointList[create_counter].effectObject.transform.position;
            g_obj.transform.eulerAngles = createPointList[create_counter].effectObject.transform.eulerAngles;
            GameObject g_ef = Instantiate(effectSummon);
            g_ef.transform.position = g_obj.transform.position;
            ai.ShowEffectMaterial();
            // Take(1) lets each spawn trigger shotAction once; with createValue 2 it can play up
            // to twice.
            ai.onShotEvent
                .Take(1)
                .Subscribe(x => {
                    //通知が来たらショットアクション再生
                    if (shotAction != null)
                    {
                        shotAction.Play();
                    }
                })
                .AddTo(ai.gameObject);
        }
    }

    /// <summary>
    /// 予告エフェクト非表示
    /// </summary>
    public void HideEffect() {
        for (int create_counter = 0; create_counter < createPointList.Count; create_counter++) {
            createPointList[create_counter].HideEffect();
        }
    }

    /// <summary>
    /// 外部からの呼び出し、ニノミヤさんを召喚
    /// </summary>
    public void Summon() {
        // Summon is ignored unless the cycle is idle, so repeated calls do not spawn twice.
        if(currentState == STATE.NONE)
        {
            CreateObject();
            currentState = STATE.SUMMON_INIT;
        }
    }

    /// <summary>
    /// ニノミヤさんを召喚させる
    /// </summary>
    public void SummonInit() {
        if (currentState == STATE.SUMMON_INIT) {
            currentState = STATE.SUMMON_MOVE;
            for (int create_counter = 0; create_counter < aiList.Count; create_counter++)
            {
                aiList[create_counter].Init();
            }
        }
    }

    bool IsBrakeALL() {
        // An empty list counts as all dead, so SUMMON_MOVE with no spawns ends on the next frame.
        bool w_result = true;
        for (int create_counter = 0; create_counter < aiList.Count; create_counter++) {
            if (aiList[create_counter].isDead == false) {
                w_result = false;
            }
        }
        return w_result;
    }
}
