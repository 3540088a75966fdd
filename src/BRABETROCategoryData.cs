using UnityEngine;

/// <summary>
/// カテゴリデータ
/// ボタン作るやつで使うよ
/// </summary>
[CreateAssetMenu(menuName = "BRABETROSetting/BRABETROCategoryData", fileName = "BRABETROCategoryData")]
public class BRABETROCategoryData : ScriptableObject
{
    public int categoryID;
    public string categoryTitle;
    /// <summary>
    /// Copies only the ID and title. BRABETROCategoryButton matches tabs by categoryID.
    /// </summary>
    public BRABETROCategoryData Clone() {
        return new BRABETROCategoryData
        {
            categoryID = this.categoryID,
            categoryTitle = this.categoryTitle,
        };
    }
}
