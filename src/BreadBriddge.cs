/*
 * Relays each Exec call to the EatBread method of the EnemyBreadManager singleton.
 */
using UnityEngine;

public class BreadBriddge : MonoBehaviour
{
    public void Exec() {
        SingletonMonoBehaviour<EnemyBreadManager>.Instance.EatBread();
    }
}
