/*
 * Reapplies all saved settings via MakeSetting, using the assigned SaveDataReflect or else the
 * GameManager singleton's saveData; with neither, nothing happens.
 */
using UnityEngine;

/// <summary>
/// GameManagerの保存データMakeSetting()を呼び出す
/// コレを使うと言語設定が即座に反映
/// </summary>
public class LangSettingSender : MonoBehaviour
{
    public SaveDataReflect save;

    public void Send() {
        if (save != null)
        {
            save.MakeSetting();
        }
        else {

            if (SingletonMonoBehaviour<GameManager>.Instance != null)
            {
                SingletonMonoBehaviour<GameManager>.Instance.saveData.MakeSetting();
            }
        }

    }
}
