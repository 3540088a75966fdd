/*
 * Builds a homing projectile from a swarm of pieces. MakeObject spawns one random prefab at each
 * distinct vertex of targetMesh under a fresh root. MoveCenter tweens the pieces into that root,
 * and Shot turns the root into a damaging homing missile aimed at the player camera and detaches
 * it. state enforces the order IDLE, MAKE, MOVE_CENTER, IDLE. MakeObject calls MoveCenter itself,
 * so a caller needs only MakeObject and later Shot.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class VertexCreateObject : MonoBehaviour
{
    public enum STATE
    {
        IDLE,   //待機
        MAKE,
        MOVE_CENTER,
        SHOT,
    }

    public STATE state = STATE.IDLE;
    public Mesh targetMesh;
    public GameObject trailObject;
    public GameObject chageEffect;
    public GameObject hitEffect;
    public List<GameObject> makeItems;

    public float centerMoveTime = 1.0f;
    public Ease centerMoveEase = Ease.Linear;

    public float shotDelay = 1.0f;
    public float dmgValue = 20.0f;

    private GameObject shotTarget;

    private List<Vector3> makePos;
    private List<GameObject> makeObjects;
    private GameObject rootArea;

    public Vector3 initialVelocity = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void MakeObject()
    {
        if (state != STATE.IDLE)
        {
            return;
        }

        state = STATE.MAKE;

        // This also destroys a root already launched by Shot, because rootArea still refers to it.
        if (rootArea != null)
        {
            Destroy(rootArea);
        }

        rootArea = new GameObject();
        rootArea.transform.parent = this.gameObject.transform;
        rootArea.transform.localPosition = Vector3.zero;
        rootArea.name = "HomingMissleRoot";
        Debug.Log(rootArea.transform.parent);

        var chage = Instantiate(chageEffect);
        chage.transform.parent = rootArea.transform;
        chage.transform.localPosition = Vector3.zero;

        var trail = Instantiate(trailObject);
        trail.transform.parent = rootArea.transform;
        trail.transform.localPosition = Vector3.zero;

        makePos = new List<Vector3>();
        makeObjects = new List<GameObject>();

        for (int i = 0; i < targetMesh.vertices.Length; i++)
        {
            var vertex = targetMesh.vertices[i];

            // Repeated vertex positions get only one piece. For example, Unity's default cube has
            // 24 vertices but only 8 positions, so it gives 8 pieces.
            if (!makePos.Contains(vertex))
            {
                var prefab = Instantiate(makeItems.RandomAt());
                // Vertex coordinates are added to this object's position without its rotation or
                // scale. The parent is set after positioning, and setting transform.parent keeps
                // the world position, so the pieces stay at those spots.
                prefab.transform.position = vertex + this.transform.position;
                prefab.transform.localEulerAngles = GetRandVec3();
                prefab.transform.parent = rootArea.transform;
                makePos.Add(vertex);
                makeObjects.Add(prefab);
            }
        }

        MoveCenter();
    }

    public void MoveCenter()
    {
        if (state != STATE.MAKE)
        {
            return;
        }

        state = STATE.MOVE_CENTER;

        for (int i = 0; i < makeObjects.Count; i++)
        {
            // Each piece tweens to the root's origin over centerMoveTime, after a 0.2 s delay.
            makeObjects[i].transform.DOLocalMove(Vector3.zero, centerMoveTime).SetEase(centerMoveEase).SetDelay(0.2f);
        }
    }

    public void Shot()
    {
        if (state != STATE.MOVE_CENTER)
        {
            return;
        }

        if (shotTarget != null)
        {
            Destroy(shotTarget);
        }

        var dmg = rootArea.AddComponent<TakeDamageObject>();
        dmg.dmgValue = dmgValue;
        dmg.hitEffect = hitEffect;
        // Layer 18 is also the layer that WeaponSenpukiObject.ThrowDmgMode gives to thrown damage
        // objects.
        rootArea.layer = 18;
        dmg.Init();
        var missle = rootArea.AddComponent<HomingMissle>();
        missle.createTmpTarget = false;
        missle.target = SingletonMonoBehaviour<PlayerStateManager>.Instance.playerCamera.transform;
        missle.isMove = true;
        missle.AddInitialVelocity(initialVelocity);
        // Unparenting lets the missile move on its own. rootArea still refers to it until the next
        // MakeObject destroys it.
        rootArea.transform.parent = null;

        state = STATE.IDLE;
    }

    public Vector3 GetRandVec3()
    {
        // Random Euler angles of 0–360° on each axis, used to scatter the pieces' orientations.
        return new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
    }
}
