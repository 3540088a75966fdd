/*
 * Pins a ragdoll bone to a kinematic anchor. Start creates one JointPoint object with a small
 * sphere collider, a kinematic rigidbody without gravity, and a FixedJoint. JointSetup moves that
 * anchor to the ragdoll dummy bone matching targetBone and connects the joint to that bone's
 * rigidbody, so CreatePoint must have run first.
 */
using UnityEngine;

public class RagdollAnimatorJointSetup : MonoBehaviour
{
    public Animator anim;
    public FIMSpace.FProceduralAnimation.RagdollAnimator ragdoll;
    public HumanBodyBones targetBone = HumanBodyBones.Spine;
    GameObject jointPoint = null;
    FixedJoint joint = null;
    // Start is called before the first frame update
    void Start()
    {
        CreatePoint();
    }

    public void CreatePoint()
    {
        // This guard keeps repeated calls from creating a second anchor.
        if(jointPoint==null)
        {
            jointPoint = new GameObject();
            jointPoint.name = "JointPoint";
            var col= jointPoint.AddComponent<SphereCollider>();
            col.radius = 0.1f;
            var rb= jointPoint.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.useGravity = false;
            joint = jointPoint.AddComponent<FixedJoint>();
        }
    }


    public void JointSetup()
    {
        var tmp = ragdoll.Parameters.GetRagdollDummyBoneByAnimatorBone(anim.GetBoneTransform(targetBone));

        var rb = tmp.GetComponent<Rigidbody>();
        Debug.Log("tmp=" + tmp);
        Debug.Log("tmpRig=" + rb);

        // A dummy bone without a rigidbody leaves the anchor where it is and the joint
        // unconnected.
        if (rb!=null)
        {

            jointPoint.transform.position = tmp.transform.position;
            joint.connectedBody = rb;
        }
    }
}
