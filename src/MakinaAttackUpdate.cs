/*
 * Counts AttackUpdate calls and steps the boss AI through its attack events: the first call
 * switches to Ninomiya, the second to Senpuki, the third deactivates the boss object.
 */
using UnityEngine;

public class MakinaAttackUpdate : MonoBehaviour
{
    public MakinaBossAI makinaAI;
    int updateCount;

    void Start()
    {
        updateCount = 0;
    }

    public void AttackUpdate()
    {
        Debug.Log("マキナちゃん攻撃更新");
        updateCount++;
        // Calls after the third change nothing.
        if (updateCount == 1)
        {
            ChangeNinomiya();
        } else if(updateCount == 2){
            ChangeSenpuki();
        } else if(updateCount == 3){
            Debug.Log("マキナちゃんダウン状態");
            makinaAI.gameObject.SetActive(false);
        }
    }

    public void ChangeSenpuki()
    {
        makinaAI.UpdateAttackEventSenpuki();
    }

    public void ChangeNinomiya()
    {
        makinaAI.UpdateAttackEventNinomiya();
    }

    public void ChangeShot()
    {
        makinaAI.UpdateAttackEventShot();
    }
}
