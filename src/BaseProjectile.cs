using UnityEngine;

/// <summary>
/// Moves the object each frame from its velocity and the acceleration that AddForce sets.
/// </summary>
public class BaseProjectile : MonoBehaviour
{
    public Transform target;
    public bool createTmpTarget;
    public bool isMove;

    public Vector3 position;
    public Vector3 velocity;
    public Vector3 acceleration;

    protected virtual void Start()
    {
        position = transform.position;
    }

    public void AddInitialVelocity(Vector3 initialVelocity)
    {
        velocity += initialVelocity;
    }

    protected virtual void AddForce()
    {
    }

    void Update()
    {
        if (!isMove)
        {
            return;
        }

        AddForce();
        velocity += acceleration * Time.deltaTime;
        position += velocity * Time.deltaTime;
        transform.position = position;
    }
}
