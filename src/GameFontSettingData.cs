using UnityEngine;

/// <summary>
/// The font shared by the game's UI texts.
/// </summary>
[CreateAssetMenu(menuName = "LLSD/GameFontSettingData", fileName = "GameFontSettingData")]
public class GameFontSettingData : ScriptableObject
{
    public Font font;
}
