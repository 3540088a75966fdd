/*
 * Saves and loads the difficulty level as an int under the Level key using Easy Save (ES3). Reset
 * stores NOMAL.
 */
using UnityEngine;

public class LevelManager : SingletonMonoBehaviour<LevelManager>
{
    public const string SAVE_KEY = "Level";

    public enum LEVEL {
        EASY = 0,
        NOMAL = 1,
        HARD = 2,
        VERY_HARD = 3
    }

    public void Reset() {
        ES3.Save<int>(SAVE_KEY, (int)LEVEL.NOMAL);
    }

    public void Save(LEVEL lv) {
        ES3.Save<int>(SAVE_KEY, (int)lv);
    }

    /// <summary>
    /// A missing key gives NOMAL. Any stored number other than 0, 1 or 2, including negatives, maps
    /// to VERY_HARD.
    /// </summary>
    public LEVEL Load() {
        if (ES3.KeyExists(SAVE_KEY)) {
            int levelNumber = ES3.Load<int>(SAVE_KEY);

            if (levelNumber == (int)LEVEL.EASY) {
                return LEVEL.EASY;
            }else if (levelNumber == (int)LEVEL.NOMAL) {
                return LEVEL.NOMAL;
            }else if (levelNumber == (int)LEVEL.HARD) {
                return LEVEL.HARD;
            }else {
                return LEVEL.VERY_HARD;
            }
        }else {
            return LEVEL.NOMAL;
        }
    }
}
