/*
 * Holds a ShaderVariantCollection reference set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class ShaderListAdd : MonoBehaviour
{
    public ShaderVariantCollection svc;
}
