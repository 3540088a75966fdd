/*
 * Spawn instantiates a copy of spawnObject as a child of spawnRoot.
 */
using UnityEngine;

public class PoolSpawn : MonoBehaviour
{
    public GameObject spawnObject;

    public GameObject spawnRoot;

    public void Spawn() {
        Instantiate(spawnObject, spawnRoot.transform);
    }
}
