/*
 * Picks a random HideAreaObject from the map objects that the player's PlayerMapChecker reports,
 * either every visible tile map or only the map the player is in. Outside debug mode a candidate
 * must have isEnabled set; with isDebug on, each query applies its own different filter. The
 * checker is fetched in Start, so the query methods need Start to have run first. A candidate list
 * that ends up empty gives null without calling RandomAt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HideAreaManager : SingletonMonoBehaviour<HideAreaManager>
{
    /// <summary>
    /// Null until Start runs, so any Get method called earlier throws a NullReferenceException.
    /// </summary>
    private PlayerMapChecker mapChecker;
    /// <summary>
    /// Filled through AddHideArea with no duplicate check; only SearchNameHideArea reads it.
    /// </summary>
    public List<HideAreaObject> hideAreaList;

    //デバッグ使用。treu=使用可能
    public bool isDebug;

    // Start is called before the first frame update
    void Start()
    {
        mapChecker = PlayerStateManager.Instance.mapChecker;
    }
    //ハイドエリアをリストに入れる
    public void AddHideArea(HideAreaObject hao)
    {
        hideAreaList.Add(hao);
    }
    //プレイヤーのいる部屋があるマップの情報を取得する
    public HideAreaObject GetPointCurrentRoom()
    {
        HideAreaObject tmp = null;

        // Each map is searched with GetComponentsInChildren, so hide areas nested at any depth
        // count; a null result leaves dataList empty and the method returns null.
        var tmpObj = mapChecker.GetVisibleTilesMap();
        var dataList = new List<HideAreaObject>();
        //可視範囲マップマップからHideAreaObjectを抽出
        if (tmpObj != null)
        {
            for (int i = 0; i < tmpObj.Count; i++)
            {
                var tmpcompos = tmpObj[i].GetComponentsInChildren<HideAreaObject>();
                for (int j = 0; j < tmpcompos.Length; j++)
                {
                    if(!isDebug)
                    {
                        if (tmpcompos[j].isEnabled)
                        {
                            dataList.Add(tmpcompos[j]);
                        }

                    }
                    else
                    {
                        dataList.Add(tmpcompos[j]);
                    }
                }
            }
        }

        if (dataList.Count > 0)
        {
            tmp = dataList.RandomAt();
        }

        return tmp;
    }

    //プレイヤーのいるマップのuse = trueなハイドポイントのゲームオブジェクトのうち、プレイヤーのいる部屋のハイドポイントを返します
    public HideAreaObject GetPointPlayerRoom()
    {
        //プレイヤーのいる部屋のマップを取得
        var targetMap = mapChecker.GetCurrentMap();

        if (targetMap == null)
        {
            return null;
        }

        HideAreaObject tmp = null;
        //多分移動にかかる時間はhidePointとの距離に比例するから、とりあえずマップからランダムで一つ取ってくる
        var dataList = new List<HideAreaObject>();
        //可視範囲マップマップからHideAreaObjectを抽出
        var tmpcompos = targetMap.GetComponentsInChildren<HideAreaObject>();

        for (int i = 0; i < tmpcompos.Length; i++)
        {
            if (!isDebug)
            {
                if(tmpcompos[i].isEnabled)
                {
                    dataList.Add(tmpcompos[i]);
                }
            }
            else
            {
                // Debug mode here ignores isEnabled and instead drops points flagged
                // isSameRoomNoSelect.
                if (!tmpcompos[i].isSameRoomNoSelect)
                {
                    dataList.Add(tmpcompos[i]);
                }
            }
        }

        if(dataList.Count > 0)
        {
            tmp = dataList.RandomAt();
        }

        return tmp;
    }

    public HideAreaObject GetInPlyaerHideRoom()
    {
        //プレイヤーのいる部屋のマップを取得
        var targetMap = mapChecker.GetCurrentMap();

        if (targetMap == null)
        {
            return null;
        }

        HideAreaObject tmp = null;

        var dataList = new List<HideAreaObject>();
        //可視範囲マップマップからHideAreaObjectを抽出
        var tmpcompos = targetMap.GetComponentsInChildren<HideAreaObject>();

        for (int i = 0; i < tmpcompos.Length; i++)
        {
            if (!isDebug)
            {
                // Only points marked inPlayerToHide qualify; debug mode keeps that rule and drops
                // only the isEnabled check.
                if (tmpcompos[i].isEnabled && tmpcompos[i].inPlayerToHide)
                {
                    dataList.Add(tmpcompos[i]);
                }
            }
            else
            {
                if (tmpcompos[i].inPlayerToHide)
                {
                    dataList.Add(tmpcompos[i]);
                }
            }
        }

        if (dataList.Count > 0)
        {
            tmp = dataList.RandomAt();
        }

        return tmp;
    }
    //名前検索
    public HideAreaObject SearchNameHideArea(string targetName)
    {
        // Names must match exactly; unlike the Get methods, the filtered sequence goes to RandomAt
        // without an emptiness check.
        return hideAreaList.Where(x => x.hideAreaName == targetName).RandomAt();
    }
}
