/*
 * Spawns a minimap icon prefab at createPoint and passes createPoint's world yaw to its
 * MinimapIcon. The prefab must carry that component, or GetComponent returns null and SetAngle
 * throws.
 */
using UnityEngine;

/// <summary>
/// インスタンスを生成する_
/// エネミーのミニマップアイコンに事項した座標の角度を追加した座標を返す
/// </summary>
public class ActionCreateInstanceIcon : AIAction
{
    public GameObject createInstance;
    public Transform createPoint;
    public float angle;
    public override bool Exec(AIActionManager manager)
    {
        GameObject instance = Instantiate(createInstance);
        instance.transform.position = createPoint.position;
        instance.GetComponent<DunGen.DungeonCrawler.MinimapIcon>().SetAngle(createPoint.eulerAngles.y);
        return true;
    }

    /// <summary>
    /// 名前をつける
    /// </summary>
    public override void Rename()
    {
        this.gameObject.name = "ActionCreateIcon";
    }
}
