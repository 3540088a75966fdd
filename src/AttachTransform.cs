using UnityEngine;

/// <summary>ある態度のゲームオブジェクトのトランスフォームを
/// このオブジェクトのTransformにアタッッチする</summary>
public class AttachTransform : MonoBehaviour
{
    /// <summary>追従先</summary>
    public Transform target;
    /// <summary>オフセット反映</summary>
    public bool useOffset;
    /// <summary>オフセット</summary>
    public Vector3 offset;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (useOffset)
        {
            // The offset is taken in the target's space.
            transform.position = target.transform.TransformPoint(offset);
        }
        else
        {
            transform.position = target.position;
        }
    }
}
