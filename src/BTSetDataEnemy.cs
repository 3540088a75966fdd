/*
 * Pushes an enemy's scene references and a copy of its setting data into its behavior tree's
 * shared variables. UpdateData clones the supplied settings, scales the run speed by the current
 * difficulty level, and then calls SetVars. SetVars writes every variable and counts its calls in
 * cnt, so that only the first call resets IsChase.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using DunGen;
using Animancer;

public class BTSetDataEnemy : MonoBehaviour
{
    public BehaviorTree bt;
    public GameObject enemy;
    public DungenCharacter dchara;
    public GameObject player;
    public GameObject sensor;
    public AnimancerComponent anim;
    public BlendShapeUtil shapeUtil;
    public GameObject headObject;
    public EnemySettingData data;

    /// <summary>
    /// Number of SetVars calls so far; zero means this component has never written IsChase.
    /// </summary>
    public int cnt = 0;

    public void SetVars()
    {
        // On later calls IsChase is read back and written unchanged, so refreshing the settings
        // mid-chase keeps the chase going; the first call forces it to false.
        if (cnt > 0)
        {
            bt.SetVariableValue("IsChase", (bool)bt.GetVariable("IsChase").GetValue());
        }
        else
        {
            bt.SetVariableValue("IsChase", false);
        }

        bt.SetVariableValue("Enemy", enemy);
        bt.SetVariableValue("Dchara", dchara);
        bt.SetVariableValue("Player", player);
        bt.SetVariableValue("Sensor", sensor);
        bt.SetVariableValue("Anim", anim);
        bt.SetVariableValue("ShapeUtil", shapeUtil);
        bt.SetVariableValue("EnemyFace", headObject);
        bt.SetVariableValue("TargetLostDistance", data.TargetLostDistance);
        bt.SetVariableValue("SpeedWalk", data.walkSpeed);
        bt.SetVariableValue("SpeedRun", data.runSpeed);
        bt.SetVariableValue("AnimIdle", data.idle);
        bt.SetVariableValue("AnimWalk", data.walk);
        bt.SetVariableValue("AnimRun", data.run);
        bt.SetVariableValue("AnimAngry", data.angry);
        bt.SetVariableValue("AnimLook", data.look);

        cnt++;
    }

    public void UpdateData(EnemySettingData d)
    {
        // The speed scaling below works on the result of Clone, not on d itself.
        data = d.Clone();

        //難易度調整（追加）
        float diff = 1.0f;

        // Without a LevelManager, or on a level other than the three listed, diff stays 1.0 and
        // the speed is unchanged.
        if (SingletonMonoBehaviour<LevelManager>.Instance != null)
        {
            if (SingletonMonoBehaviour<LevelManager>.Instance.Load() == LevelManager.LEVEL.NOMAL)
            {
                diff = 1.4f;
            }
            else if (SingletonMonoBehaviour<LevelManager>.Instance.Load() == LevelManager.LEVEL.HARD)
            {
                diff = 1.5f;
            }
            else if (SingletonMonoBehaviour<LevelManager>.Instance.Load() == LevelManager.LEVEL.VERY_HARD)
            {
                diff = 1.7f;
            }
        }

        // Only the run speed is scaled. For example, a runSpeed of 5 on HARD becomes 5 × 1.5 =
        // 7.5, while walkSpeed keeps its value.
        data.runSpeed = data.runSpeed * diff;
        Debug.Log("走る速度=" + data.runSpeed);
        SetVars();
    }

    public void Restart()
    {
        
    }
}
