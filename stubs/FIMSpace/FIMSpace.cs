// Stand-in for FIMSpace's Look Animator (FIMSpace.FLook) and Ragdoll Animator
// (FIMSpace.FProceduralAnimation): no procedural animation. The ragdoll's dummy bones are the
// animator bones themselves.
using UnityEngine;

namespace FIMSpace.FLook
{
    public class FLookAnimator : MonoBehaviour
    {
    }
}

namespace FIMSpace.FProceduralAnimation
{
    public class RagdollAnimator : MonoBehaviour
    {
        public class RagdollProcessor
        {
            public Transform GetRagdollDummyBoneByAnimatorBone(Transform animatorBone)
            {
                return animatorBone;
            }
        }

        public RagdollProcessor Parameters = new RagdollProcessor();
    }
}
