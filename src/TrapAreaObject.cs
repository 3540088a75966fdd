/*
 * Registers itself on its TrapCreateData in Awake, before any Start runs.
 */
using UnityEngine;

public class TrapAreaObject : MonoBehaviour
{
    public TrapCreateData data;

    void Awake()
    {
        data.trapArea = this;
    }
}
