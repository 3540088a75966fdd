/*
 * An action that instantiates createInstance and places it at createPoint's world position. The
 * rotation comes from the prefab, not createPoint.
 */
using UnityEngine;

/// <summary>
/// インスタンスを生成する
/// </summary>
public class ActionCreateInstance : AIAction
{
    public GameObject createInstance;
    public Transform createPoint;
    public override bool Exec(AIActionManager manager)
    {
        var instance = Instantiate(createInstance);
        instance.transform.position = createPoint.position;
        return true;
    }


    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionCreateInstance";
    }
}
