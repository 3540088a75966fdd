/*
 * A summon point. Its effect object starts hidden and is snapped onto the point when shown;
 * NinomiyaSyokanEvent later spawns at that effect's pose.
 */
using UnityEngine;

/// <summary>
/// NinomiyaSyokanEventにアタッチして、ニノミヤさんを生成する地点
/// </summary>
public class NinomiyaSyokanCreatePoint : MonoBehaviour
{
    public GameObject effectObject;

    private void Awake()
    {
        effectObject.SetActive(false);
    }

    void Start()
    {
        
    }

    public void ShowEffect() {
        effectObject.SetActive(true);
        // Parenting briefly lets zeroed local values copy the point's position and rotation, and
        // unparenting leaves the effect in world space.
        effectObject.transform.parent = this.transform;
        effectObject.transform.localPosition = effectObject.transform.localEulerAngles = Vector3.zero;
        effectObject.transform.parent = null;
    }

    public void HideEffect() {
        effectObject.SetActive(false);
    }
}
