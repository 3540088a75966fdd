/*
 * Copies inspector-assigned references, the idle and greet clips, a greet sound name and an
 * interval into the named shared variables of one behavior tree. The tree only sees these values
 * after SetVars runs, so SetVars must be called before the tree reads them.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using Animancer;

public class BTSetDataDetectionEnemy : MonoBehaviour
{
    public BehaviorTree bt;

    public GameObject enemy;
    public GameObject sensor;
    public AnimancerComponent anim;
    public AnimationClip idle;
    public AnimationClip greet;
    public string greetSE;
    public float intervalTime;

    public void SetVars()
    {
        bt.SetVariableValue("Enemy", enemy);
        bt.SetVariableValue("Sensor", sensor);
        bt.SetVariableValue("Anim", anim);
        bt.SetVariableValue("AnimGreet", greet);
        bt.SetVariableValue("AnimIdle", idle);
        bt.SetVariableValue("SEGreet", greetSE);
        bt.SetVariableValue("IntervalTime", intervalTime);
    }
}
