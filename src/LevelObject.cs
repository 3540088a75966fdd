/*
 * Destroys its object on Start when the saved level is above targetLevel, using enum order from
 * EASY to VERY_HARD.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour
{
    public LevelManager.LEVEL targetLevel;

    public void Start() {
        LevelManager.LEVEL level = LevelManager.Instance.Load();

        if (level > targetLevel) {
            Destroy(gameObject);
        }
    }
}
