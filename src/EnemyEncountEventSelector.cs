/*
 * Picks one of three encounter moves (warp, hide or room warp) by weighted lottery and leaves only
 * the chosen event enabled by clearing its skip flag.
 */
using System.Linq;
using UnityEngine;

using Animancer;
using UniRx;
using UniRx.Triggers;
using BehaviorDesigner.Runtime;
using System;
using DG.Tweening;

//
//エンカウントイベントの選定
//
public class EnemyEncountEventSelector : MonoBehaviour
{
    public EnemyWarpEvent warpEvent;
    public EnemyHideEvent hideEvent;
    public EnemyRoomWarpEvent roomwarpEvent;
    //抽選の重み
    public int warpWiget = 100; //テレポートの重み
    public int hideWiget = 100; //隠れる重み
    public int roomwarpWiget = 100; //部屋移動の重み

    private void Start()
    {

    }

    /// <summary>
    /// 抽選でイベント選択
    /// </summary>
    public void SelectEvent()
    {
        //初期化
        warpEvent.skip = true;
        // All three are skipped first so at most one is active after the draw.
        hideEvent.skip = true;
        roomwarpEvent.skip = true;

        //抽選
        int selectNum = GetRandomIndex(warpWiget, hideWiget, roomwarpWiget);

        //選択結果でスキップ解除
        if(selectNum == 0)
        {
            warpEvent.skip = false;//テレポート
        }
        else
        if (selectNum == 1)
        {
            hideEvent.skip = false;//隠れる
        }
        else
        if (selectNum == 2)
        {
            roomwarpEvent.skip = false;//部屋移動
        }
    }

    /// <summary>
    /// リストの重みで抽選してインデックス番号を返す
    /// </summary>
    /// <param name="weightTable">抽選に利用するリスト</param>
    /// <returns>リストのインデックス番号</returns>
    public int GetRandomIndex(params int[] weightTable)
    {
        int totalWeight = weightTable.Sum();
        // The integer Random.Range excludes its maximum, so the value lies in 1..total; with
        // weights 100, 100, 100 and a draw of 150, index 0 fails, 150-100 leaves 50, and index 1
        // is chosen.
        int randomValue = UnityEngine.Random.Range(1, totalWeight + 1);

        // If every weight is zero, Range(1,1) returns 1, nothing matches, -1 is returned and
        // SelectEvent leaves all three skipped.
        int existNumberIndex = -1;
        for (int i = 0; i < weightTable.Length; i++)
        {
            if (weightTable[i] >= randomValue)
            {
                existNumberIndex = i;
                break;
            }
            randomValue -= weightTable[i];
        }

        return existNumberIndex;
    }
}
