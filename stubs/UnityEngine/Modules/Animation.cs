// Stand-in for UnityEngine's animation types (Animator, AnimationClip, AvatarMask, HumanBodyBones): holders only;
// nothing is animated here (the Animancer stand-in plays clips).
namespace UnityEngine
{
    public enum AnimatorCullingMode
    {
        AlwaysAnimate,
        CullUpdateTransforms,
        CullCompletely
    }

    public enum HumanBodyBones
    {
        Spine = 7
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AvatarMask : Object
    {
    }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;

        public Vector3 rootPosition => transform.position;

        // The first transform below the animator whose name contains the bone's name (e.g. "mixamorig:Spine").
        public Transform GetBoneTransform(HumanBodyBones humanBoneId)
        {
            string bone = humanBoneId.ToString();
            foreach (Transform t in GetComponentsInChildren<Transform>(true))
            {
                if (t.name.Contains(bone))
                {
                    return t;
                }
            }
            return null;
        }
    }
}
