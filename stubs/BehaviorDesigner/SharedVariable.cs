// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): shared variables, plain holders of a value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        // True for a task field left unbound ("None") in the tree's inspector.
        public bool IsNone { get; set; }

        public abstract object GetValue();

        public abstract void SetValue(object value);
    }

    [Serializable]
    public class SharedVariable<T> : SharedVariable
    {
        protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override object GetValue()
        {
            return mValue;
        }

        public override void SetValue(object value)
        {
            mValue = value == null ? default(T) : (T)value;
        }
    }

    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) { return new SharedFloat { mValue = value }; }
    }

    [Serializable]
    public class SharedString : SharedVariable<string>
    {
    }

    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
    }
}
