/*
 * Wraps a DungenCharacter as a serializable shared variable, convertible implicitly from a raw
 * character, printing "null" when unset.
 */
using System;
using DunGen;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
    public class SharedDungenCharacter : SharedVariable<DunGen.DungenCharacter>
    {
        public static implicit operator SharedDungenCharacter(DunGen.DungenCharacter value) { return new SharedDungenCharacter { mValue = value }; }

        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
