/*
 * Exposes BurakuraManager.CreateBurakura as a parameterless method for event wiring.
 */
using UnityEngine;

public class TrapBurakuraBridge : MonoBehaviour
{
    public void Execute()
    {
        BurakuraManager.Instance.CreateBurakura();
    }
}
