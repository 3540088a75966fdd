/*
 * Wraps a WarpAreaObject as a serializable shared variable, convertible implicitly from a raw
 * value, printing "null" when unset.
 */
using System;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
    public class SharedWarpAreaObject : SharedVariable<WarpAreaObject>
    {
        public static implicit operator SharedWarpAreaObject(WarpAreaObject value) { return new SharedWarpAreaObject { mValue = value }; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
