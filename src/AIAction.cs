using System.Collections;
using UnityEngine;

/// <summary>
/// Base class for a sequence step; the manager calls Exec or ExecAsync depending on isAsync.
/// </summary>
public class AIAction : MonoBehaviour, IAIAction
{
    /// <summary>アクショントータルタイムの非同期状態</summary>
    public bool isAsync;
    /// <summary>アクション遷移時にデバッグメッセージを出すかどうか</summary>
    public bool isDebug;

    /// <summary>
    /// アクション定義メソッド
    /// 非同期出ない遷移定義用
    /// </summary>
    /// <param name="manager">アクションマネージャー</param>
    public virtual bool Exec(AIActionManager manager)
    {
        // The return value is not read by the manager, so a false result does not stop the
        // sequence.
        return true;
    }

    /// <summary>
    /// アクション定義メソッド
    /// 非同期の遷移定義用
    /// </summary>
    /// <param name="manager">非同期</param>
    public virtual IEnumerator ExecAsync(AIActionManager manager)
    {
        // Waits one frame by default, so an async action that does not override this still takes a
        // frame.
        yield return 0;
    }

    /// <summary>
    /// 強制中止メソッド
    /// </summary>
    public virtual void Stop()
    {

    }

    /// <summary>
    /// 値の保存名変化メソッド
    /// エディタ上で扱いやすいように継承先でオーバーライドをすることを推奨
    /// </summary>
    public virtual void Rename()
    {
        // Names the object for the editor; subclasses override this.
        gameObject.name = "Action";
    }
}
