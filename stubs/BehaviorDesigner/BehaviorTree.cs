// Stand-in for Behavior Designer's BehaviorTree component: the tree asset is editor data and is not
// written, so the tree only stores its variables by name and whether it is enabled.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        private readonly Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable>();

        // Null for a name that was never set, as for a name the tree does not declare.
        public SharedVariable GetVariable(string name)
        {
            SharedVariable variable;
            variables.TryGetValue(name, out variable);
            return variable;
        }

        // Sets the named variable, declaring it on first use (the asset's declarations are not written).
        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable == null)
            {
                variable = new SharedVariable<object>();
                variables[name] = variable;
            }
            variable.SetValue(value);
        }

        public void EnableBehavior()
        {
            enabled = true;
        }

        public void DisableBehavior(bool pause = false)
        {
            enabled = false;
        }
    }
}
