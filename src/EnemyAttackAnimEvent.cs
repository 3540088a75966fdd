/*
 * Tracks the player's life during the boss fight and reacts to the boss's attack animation events.
 * AttackStart and AttackEnd open and close a hit window through isAttack. When OnDamage is called
 * inside that window, it uses up the window, lowers lifeNow by a random amount and updates the
 * player gauge. When life hits the floor, it starts the boss manager's player-dead event. Init
 * refills life and re-enables the item trigger.
 */
using UnityEngine;
using EasySelect;
using UniRx;
using DG.Tweening;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class EnemyAttackAnimEvent : MonoBehaviour
{
    public const float lifeMax = 100;

    public GameObject groundHitEffect;
    public GameObject groundHitEffectPoint;
    public float vol = 1;
    public bool isAttack;
    public float lifeNow = lifeMax;
    public BossDamageGUI dmgGUI;
    public Image lifeGazePlayer;
    public float dmgBase = 30;

    private bool isPlayerDead;

    public SelectorIInventoryItemUseObject eventTrigger;

    public void Init()
    {
        lifeNow = lifeMax;
        isAttack = false;
        isPlayerDead = false;

        lifeGazePlayer.fillAmount = 1.0f;
        eventTrigger.isEnabled = true;
    }

    public void PlaySound(string soundName)
    {
        Debug.Log(soundName);
        MasterAudio.PlaySound3DAtTransform(soundName, transform, vol);
    }

    public void GroundExpload()
    {
        // The spawned effect is parented to groundHitEffectPoint with zero local position and
        // rotation, so it appears exactly at that point and follows it.
        var tmp = Instantiate(groundHitEffect);
        tmp.transform.parent = groundHitEffectPoint.transform;
        tmp.transform.localPosition = Vector3.zero;
        tmp.transform.localEulerAngles = Vector3.zero;
    }

    public void AttackStart()
    {
        isAttack = true;
    }

    public void AttackEnd()
    {
        isAttack = false;
    }

    public void OnDamage()
    {
        if (isAttack && !isPlayerDead)
        {
            Debug.Log("ダメージを与えた");
            dmgGUI.ShowGUI();
            // Clearing isAttack means one attack window deals damage at most once.
            isAttack = false;

            MasterAudio.PlaySound3DAtTransform("BossHitSE", SingletonMonoBehaviour<PlayerStateManager>.Instance.player.transform);
            // Damage is a random float from dmgBase to dmgBase + 20. With the default 30, a roll
            // of 42 takes lifeNow from 100 to 58.
            lifeNow -= Random.Range(dmgBase, dmgBase + 20.0f);

            if(lifeNow < 0)
            {
                lifeNow = 0;
                isPlayerDead = true;
            }

            // The gauge shows the remaining fraction; continuing the example, 58 / 100 gives a
            // fill of 0.58.
            lifeGazePlayer.fillAmount = lifeNow / lifeMax;

            if (isPlayerDead)
            {
                // Once the player is dead, the item trigger is disabled and further OnDamage calls
                // do nothing until Init clears isPlayerDead.
                eventTrigger.isEnabled = false;
                SingletonMonoBehaviour<BossEventManager>.Instance.PlayerDeadEventStart();
            }
        }
    }
}
