/*
 * Wraps an AnimationClip as a serializable shared variable so behaviour-tree tasks can read and
 * write the clip.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
    public class SharedAnimClip : SharedVariable<AnimationClip>
    {
        /// <summary>
        /// Assigning a plain clip builds a new shared variable holding it.
        /// </summary>
        public static implicit operator SharedAnimClip(AnimationClip value) { return new SharedAnimClip { mValue = value }; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
