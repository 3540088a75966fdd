/*
 * Publishes one AIActionReciveData carrying its eventID on MessageBroker; every later Send on the
 * same component returns at once.
 */
using UnityEngine;
using UniRx;

/// <summary>
/// イベント実行用のコンポーネント
/// 配置をしたゲームオブジェクトにアクションマネージャーを作成し、
/// 引数に渡されたイベント番号と、トリガー番号が一致した場合に実行を許可する
/// </summary>
public class AIActionReciveSend : MonoBehaviour
{

    /// <summary>actionマネージャーで取得したいトリガー番号</summary>
    public int eventID;

    /// <summary>少なくとも一回に制限がかかっているかどうか</summary>
    private bool isSend = false;

    /// <summary>
    /// 送信コール
    /// </summary>
    public void Send()
    {
        if (isSend)
        {
            return;
        }

        AIActionReciveData data = new AIActionReciveData();
        data.eventID = eventID;

        MessageBroker.Default.Publish(data);

        // isSend is never cleared, so each component sends at most once.
        isSend = true;
    }

    /// <summary>
    /// 値の保存名変化メソッド
    /// エディタ上で扱いやすいように継承先でオーバーライドをすることを推奨
    /// </summary>
    public void Rename()
    {
        // For example, eventID 3 gives "ReciveSend_3".
        gameObject.name = "ReciveSend_" + eventID;
    }
}
