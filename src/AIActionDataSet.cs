/*
 * Holds the ordered list of AIAction components that an AIActionManager plays in sequence, plus
 * the ownership mode and lock flag that the manager checks before starting. When autoLoad is set,
 * Start fills the list from this object and its children and lets each action rename its own
 * object. SetData hands this set to a manager; with a reset it stops that manager, attaches the
 * set and starts it from the first action.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AIActionDataSet : MonoBehaviour
{
    /// <summary>
    /// ONE makes a manager set isLock when it starts this set, so other managers refuse it until
    /// the run ends or is stopped; ANY never locks.
    /// </summary>
    public enum OWNER_TYPE
    {
        /// <summary>何個でもアクションを持てる</summary>
        ANY,
        /// <summary>一つしかアクションを持てない</summary>
        ONE,
    }

    /// <summary>アクションデータに全コンポーネント内で紐づいている事象ID</summary>
    public int eventActionID = -1;
    /// <summary>説明文字列</summary>
    public string info;
    /// <summary>アクションデータ</summary>
    public List<AIAction> actionData;
    /// <summary>アクション保持のフラグ</summary>
    public OWNER_TYPE owner;
    /// <summary>オートでアクションをさせるフラグ</summary>
    public bool autoLoad;
    /// <summary>
    /// True while a ONE-type set is playing; a manager's Action skips a locked set.
    /// </summary>
    public bool isLock;

    // Use this for initialization
    void Start()
    {
        if (autoLoad)
        {
            GetEvents();
        }
     
    }

    /// <summary>
    /// アクションマネージャーにアクションデータをセットするメソッド
    /// </summary>
    /// <param name="manager">アクションマネージャー</param>
    /// <param name="isReset">事前に必要事項をリセットするかどうか</param>
    public void SetData(AIActionManager manager, bool isReset = true)
    {
        // A null manager leaves everything unchanged.
        if (manager == null)
        {
            return;
        }
        if (isReset)
        {
            // Stopping first halts the manager's current action and releases the lock of whatever
            // set it was playing, before this set replaces it.
            manager.Stop();
            manager.actionDataSet = null;
        }
        manager.actionDataSet = this;
        // With isReset false the set is only attached, so the caller must start the manager
        // itself.
        if (isReset)
        {
            //アクション開始
            manager.Action();
        }
    }

    /// <summary>
    /// アクション用のゲームオブジェクトを作成する
    /// </summary>
    void CreateActionRoot()
    {
        GameObject subObj = new GameObject();
        subObj.name = "Action";
        subObj.transform.parent = transform;
        subObj.transform.localPosition = subObj.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 実行するアクションのデータの作成をするメソッド
    /// </summary>
    void GetEvents()
    {
        actionData = new List<AIAction>();
        // Play order follows the hierarchy order of this object and its children.
        actionData = gameObject.GetComponentsInChildren<AIAction>().ToList();

        for(int i = 0; i < actionData.Count; i++)
        {
            actionData[i].Rename();
        }
    }
}
