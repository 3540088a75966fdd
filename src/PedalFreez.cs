using UnityEngine;
/// <summary>
/// オブジェクトを親御ごとくるくるしてしまうのを防止するコンポーネント
/// </summary>
public class PedalFreez : MonoBehaviour
{
    /// <summary>回転保持する値</summary>
    public Vector3 freezRot;
    // Use this for initialization
    void Start()
    {
        // Freezes the rotation the object has at Start.
        freezRot = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Done in Update, so the parent's rotation may show for part of a frame.
        transform.eulerAngles = freezRot;
    }
}
