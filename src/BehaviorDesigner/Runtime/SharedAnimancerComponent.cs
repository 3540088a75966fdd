/*
 * Wraps an Animancer component as a serializable shared variable. The implicit conversion wraps a
 * raw component in a new instance.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	[Serializable]
    public class SharedAnimancerComponent : SharedVariable<Animancer.AnimancerComponent>
    {
        public static implicit operator SharedAnimancerComponent(Animancer.AnimancerComponent value) { return new SharedAnimancerComponent { mValue = value }; }

        /// <summary>
        /// An unset value prints as "null" rather than throwing.
        /// </summary>
        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
    }
}
