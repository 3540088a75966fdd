/*
 * Wraps a BlendShapeDataList as a serializable shared variable, convertible implicitly from a raw
 * list, printing "null" when unset.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedBlendShapeDataList : SharedVariable<BlendShapeDataList>
    {
        public static implicit operator SharedBlendShapeDataList(BlendShapeDataList value) { return new SharedBlendShapeDataList { mValue = value }; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
