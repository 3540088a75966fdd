/*
 * Spawns one trap from trapData under trapRoot and refuses another until that trap fires, when its
 * trapExecEvent clears isSet.
 */
using UnityEngine;
using DunGen;

using UniRx;

public class TrapCreateData : MonoBehaviour
{
    public TrapAreaObject trapArea;
    public TrapData trapData;
    public Transform trapRoot;
    public EnemyTrapObject trapObject;
    public bool isSet;

    public void CreateTrap()
    {
        if (isSet) return;
        
        GameObject obj = Instantiate(trapData.trapPrefab.gameObject);
        obj.transform.parent = trapRoot;
        obj.transform.localPosition = obj.transform.localEulerAngles = Vector3.zero;
        // The prefab must carry EnemyTrapObject; unlocking that trap fires no event, so isSet
        // stays true.
        trapObject = obj.GetComponent<EnemyTrapObject>();
        isSet = true;

        trapObject.trapExecEvent.Take(1).Subscribe(x =>
        {
            isSet = false;
        }).AddTo(this.gameObject);
    }
}
