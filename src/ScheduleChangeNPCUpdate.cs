/*
 * Retunes the enemy each time the schedule changes. Footsteps are re-enabled and the material
 * reset first, so silent steps or stealth from an earlier schedule never carry over; then the
 * schedule ID picks the setting data. ID 3 uses silent steps and mutes footstep sounds, ID 4 uses
 * dash data, and ID 5 uses default data with the stealth material. Every other ID, listed or not,
 * uses defaultData.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using UniRx;


/// <summary>
/// スケジュールが変わったときに、NPCのデータを変える制御用スクリプト
/// </summary>
public class ScheduleChangeNPCUpdate : ScheduleChangeEventReceiver {

	public BTSetDataEnemy enemyData;
	public MaterialChanger materialChanger;
	public Material stealthMaterial;
	public AnimEventSound eventSound;

	public EnemySettingData defaultData;
	public EnemySettingData silentFootStepData;
	public EnemySettingData moveDashData;
	public override void  OnChangeSchedule (ScheduleManager sm)
	{
		// Not null-checked, so a current schedule must exist whenever a change is published.
		ScheduleData sd = sm.GetCurrentSchedule ();
		eventSound.footSetp.isEnabled = true;

		materialChanger.ResetMaterial();

		if(sd.scheduleID == 0){
			enemyData.UpdateData (defaultData);
			return;
		}
		if (sd.scheduleID == 1) { // 尋問
            enemyData.UpdateData (defaultData);
			return;
		}

		if (sd.scheduleID == 2) { // 追尾状態
            enemyData.UpdateData (defaultData);
			return;
		}

		if(sd.scheduleID == 3){

            // 無音歩きならメソッドも同時に呼ぶ
            enemyData.UpdateData (silentFootStepData);
			eventSound.footSetp.isEnabled = false;
			return;
		}
		if(sd.scheduleID == 4){
            enemyData.UpdateData (moveDashData);
            return;
        }
		if(sd.scheduleID == 5){
            enemyData.UpdateData (defaultData);
			// ステルスモードにする
			StealthMode ();
			return;
		}
		if(sd.scheduleID == 6){
            enemyData.UpdateData (defaultData);
            return;
		}
		if(sd.scheduleID == 7){
            enemyData.UpdateData (defaultData);
            return;
		}
		if(sd.scheduleID == 8){
            enemyData.UpdateData (defaultData);
            return;
		}
		if(sd.scheduleID == 9){
            enemyData.UpdateData (defaultData);
            return;
		}



        enemyData.UpdateData (defaultData);
    }

	/// <summary>
	/// デバッグ用の無音歩き
	/// </summary>
	public void DebugSilent()
	{
		// Matches schedule ID 3, and lasts until the next schedule change resets footsteps.
		enemyData.UpdateData (silentFootStepData);
		eventSound.footSetp.isEnabled = false;
	}

	/// <summary>
	/// デバッグ用ダッシュ
	/// </summary>
	public void DebugDash()
	{
        enemyData.UpdateData (moveDashData);
    }

	/// <summary>
	/// Holds until the next schedule change calls ResetMaterial.
	/// </summary>
	public void StealthMode()
	{
		materialChanger.ChangeCustomMaterial (stealthMaterial);
	}


}
