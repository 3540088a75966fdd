/*
 * Rebuilds the on-screen mission list: ShowMission destroys the previous labels and instantiates
 * one label under textRoot for each MissionData whose missionDataID matches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MissionManager : SingletonMonoBehaviour<MissionManager>
{
    public int currentMissionID;
    public CanvasGroup view;
    public List<MissionData> dataList;
    public Transform textRoot;
    public MissionLabel labelPrefab;
    /// <summary>
    /// Null until ResetTextList first runs, so calling CreateText before any ShowMission or
    /// ResetTextList throws.
    /// </summary>
    private List<GameObject> textList;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void ShowMission(int missionID)
    {
        currentMissionID = missionID;
        
        ResetTextList();

        for (int i = 0; i < dataList.Count; i++)
        {
            var d = dataList[i];
            if(d.missionDataID == currentMissionID)
            {
                CreateText(d);
            }
        }
    }

    public void CreateText(MissionData md)
    {
        var go = Instantiate(labelPrefab.gameObject);
        go.transform.parent = textRoot;
        // The chained assignment zeroes local rotation and then local position, removing the
        // offset that setting parent keeps.
        go.transform.localPosition = go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        //textするだけなのでゲームオブジェクトだけ保持
        go.GetComponent<MissionLabel>().UpdateText(md);
        textList.Add(go);
    }

    public void ResetTextList()
    {
        if(textList != null)
        {
            for (int i = 0; i < textList.Count; i++)
            {
                Destroy(textList[i].gameObject);
            }
            textList.Clear();
        }
        // A fresh list follows the clear, so the first call also serves as initialization.
        textList = new List<GameObject>();
    }
}
