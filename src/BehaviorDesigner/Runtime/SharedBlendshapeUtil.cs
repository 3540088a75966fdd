/*
 * Wraps a BlendShapeUtil as a serializable shared variable, convertible implicitly from a raw
 * value, printing "null" when empty.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
    public class SharedBlendShapeUtil : SharedVariable<BlendShapeUtil>
    {
        public static implicit operator SharedBlendShapeUtil(BlendShapeUtil value) { return new SharedBlendShapeUtil { mValue = value }; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
