/*
 * Builds an avatar at runtime from ProfileData by instantiating each part prefab under the parent
 * that settingData gives for that part's type. CreateAvater clears every parent first, then places
 * each part with its stored local transform and layer. For a FACE part it hands the part's
 * BlendShapeUtil to an NPCTalkAnimSetting on this object. Custom replaces the parts of a single
 * type with one prefab at custom transform values. The remaining methods read or set the base clip
 * of a SimpleAnimancerPlay on this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UniRx;
/// <summary>
/// アバターメーカーコンポーネント
/// 動的にアバターを生成するクラス
/// </summary>
public class AvatarMaker : MonoBehaviour
{

    /// <summary>
    /// FACE_ITEM is pinned to 10, so FACE is 0 and HAIR is 1; Unity stores enum fields as these
    /// numbers, so renumbering changes saved assets.
    /// </summary>
    public enum AVATAR_TYPE
    {
        /// <summary>フェイス系</summary>
        FACE,
        /// <summary>髪</summary>
        HAIR,
        
        /// <summary>フェイスアイテム</summary>
        FACE_ITEM = 10,

      
    }

    /// <summary>アバターのプロフ</summary>
    public ProfileData profileData;

    /// <summary>セッティングのデータ</summary>
    public List<AvatarPartsSettingData> settingData;

    /// <summary>レイヤー名</summary>
    public string layerName;

    /// <summary>エフェメラ作成完了</summary>
    public Subject<AvatarMaker> createComplate = new Subject<AvatarMaker>();

    /// <summary>オートで作るかどうか</summary>
    public bool autoCreate = true;
    /// <summary>生成完了ハンドラ</summary>
    public Subject<bool> onCreate = new Subject<bool>();


    /// <summary>プロフアニメを再生するかどうか</summary>
    public bool playProfileAnim = false;

    /// <summary>ブレンドシフトのユーティリティ</summary>
    private BlendShapeUtil shapeUtil;

	// Use this for initialization
	void Start()
    {
		//実行状態
        if(autoCreate)
        {
			//アバターデータをセットして作る
            CreateAvater(profileData);
			//このゲームオブジェクトにアニメーターがついていて、プロフアニメがあったら
			//プロフのアニメを再生しちゃう
            SimpleAnimancerPlay anim = this.gameObject.GetComponent<SimpleAnimancerPlay>();
            // The profile clip plays only when the component exists, the profile has a baseAnim
            // and playProfileAnim is on.
            if(anim != null && profileData.baseAnim != null && playProfileAnim)
            {
                anim.PlayAnim(profileData.baseAnim);
            }
            // Fires after CreateAvater even when no part found a matching setting.
            onCreate.OnNext(true);
        }
    }

    /// <summary>
    /// アバターの動的作成処理
    /// </summary>
    public void CreateAvater(ProfileData pd)
    {
        //アバターのリセット
        ResetAvatar();
        for (int i = 0; i < pd.avatarSetting.data.Count; i++)
        {
			//ローカルのデータに配置情報を保持する
            AvatarData tmp = pd.avatarSetting.data[i].Clone();
			//アバターのセッティングに設置するtypeが合致したものを取得し場所を決める
            AvatarPartsSettingData currentSetting = settingData.Where(x => x.avatarType == tmp.avaterType).FirstOrDefault();
            // A part whose type has no setting entry is skipped; if several entries share a type,
            // the first one is used.
            if(currentSetting != null)
            {
                
                
                //アバター生成場所の親情報
                Transform parent = currentSetting.avatarParent;
                //アバターのを生成して
                GameObject avatarIns = Instantiate(tmp.prefab);
                //中にいれて
                avatarIns.transform.parent = parent;
                //配置情報を変える
                avatarIns.transform.localPosition = tmp.pos;
                // Rotation is applied as local Euler angles.
                avatarIns.transform.localEulerAngles = tmp.rot;
                avatarIns.transform.localScale = tmp.scale;

                //対象のレイヤー変更
                avatarIns.layer = LayerMask.NameToLayer(layerName);
                // The layer is set on the root and its direct children only; deeper descendants
                // keep their own layer.
                foreach (Transform n in avatarIns.transform)
                {
                    n.gameObject.layer = LayerMask.NameToLayer(layerName);
                }

                //もし顔面だったらって処理
                if (currentSetting.avatarType == AVATAR_TYPE.FACE)
                {
                    //リップシンクとかバブツとか見てくれシステムの制御
                    NPCTalkAnimSetting talkSet = this.gameObject.GetComponent<NPCTalkAnimSetting>();
                    // Each FACE part overwrites shapeUtil, so the last face wins, and a face
                    // without BlendShapeUtil leaves shapeUtil null.
                    shapeUtil = avatarIns.GetComponent<BlendShapeUtil>();
                    if (talkSet != null && shapeUtil != null)
                    {
                        //本体のスキニン配置可否のユーティリティ
                        talkSet.SetSkinUtil(shapeUtil);
                    }
                }
            }
        }

        // Sent once after all parts are placed.
        createComplate.OnNext(this);
    }

    /// <summary>
    /// アバターのリセット
    /// </summary>
    void ResetAvatar()
    {
        // Destroy takes effect at the end of the frame, so the old parts still exist alongside the
        // new ones during this frame.
        settingData.ForEach(x => {
            x.ClaerChild();
        });
    }

    /// <summary>
    /// アバターのアニメ取得
    /// </summary>
    void GetCurrentAnim()
    {
		//シンプルアニメを持ったお人形様の今のアニメ取得し保管する
        SimpleAnimancerPlay anim = this.gameObject.GetComponent<SimpleAnimancerPlay>();
        if (anim != null)
        {
            // Saves the current base clip into the profile.
            profileData.baseAnim = anim.baseClip;
        }
    }

    /// <summary>
    /// プロフデータのアニメを再生させる
    /// </summary>
    /// <param name="pd">プロフデータ</param>
    public void PlayProfileAnim(ProfileData pd)
    {
        SimpleAnimancerPlay anim = this.gameObject.GetComponent<SimpleAnimancerPlay>();
        if (anim != null)
        {
            // Only assigns baseClip and does not call PlayAnim.
            anim.baseClip = pd.baseAnim;
        }
    }

    /// <summary>
    /// プロフアニメを停止する
    /// </summary>
    public void StopProfileAnim()
    {
        SimpleAnimancerPlay anim = this.gameObject.GetComponent<SimpleAnimancerPlay>();
        if (anim != null)
        {
            // Clears the base clip.
            anim.baseClip = null;
        }
    }

    /// <summary>
    /// カスタムを行うメソッド
    /// コンデータが提供する
    /// </summary>
    public GameObject Custom(AvatarCustomData customData)
    {
        // Works on a copy, so the caller's data is not changed.
        AvatarCustomData tmpData = customData.Clone();


        //カスタムしたタイプの子供たちは駆逐する
        settingData.ForEach(x => {
            // Every part of the custom type is removed even when no new part is created below.
            if (x.avatarType == customData.avatarData.avaterType)
            {
                x.ClaerChild();
            }
        });

        GameObject ret = null;

        //ローカルの中に保持
        AvatarData tmp = tmpData.avatarData.Clone();
        //カスタムしたいモノと同じタイプの設定をとる
        AvatarPartsSettingData currentSetting = settingData.Where(x => x.avatarType == tmp.avaterType).FirstOrDefault();

        // With no matching setting or a null prefab, the old parts are already gone and null is
        // returned.
        if (currentSetting != null && tmp.prefab != null)
        {
            //ここに入れる系の親御を使用するよ
            Transform parent = currentSetting.avatarParent;
            //てきとーにプレハブ入れて生成する
            ret = Instantiate(tmp.prefab);
            ret.transform.parent = parent;
            //座標はカスタムで入力されたものになるよ
            ret.transform.localPosition = tmpData.customPostion;
            ret.transform.localEulerAngles = tmpData.customRotation;
            ret.transform.localScale = tmpData.customScale;
            //適当にレイヤー調整入れちゃう
            ret.layer = LayerMask.NameToLayer(layerName);
            foreach (Transform n in ret.transform)
            {
                n.gameObject.layer = LayerMask.NameToLayer(layerName);
            }

            //顔面だったら
            if (currentSetting.avatarType == AVATAR_TYPE.FACE)
            {
                // Only the new face's BlendShapeUtil is handed on.
                NPCTalkAnimSetting talkSet = this.gameObject.GetComponent<NPCTalkAnimSetting>();
                // Like CreateAvater, shapeUtil follows the new face.
                shapeUtil = ret.GetComponent<BlendShapeUtil>();
                if (talkSet != null && shapeUtil != null)
                {
                    talkSet.SetSkinUtil(shapeUtil);
                }
            }
        }
        // Returns the new instance, or null.
        return ret;
    }

    /// <summary>
    /// ブレンドシフトのユーティリティを取得するよ
    /// </summary>
    public BlendShapeUtil GetBlendShapeUtil()
    {
        // Returns the util from the last FACE part built, or null before any build.
        return shapeUtil;
    }

    /// <summary>
    /// レイヤー名の一覧を返す
    /// </summary>
    static string[] GetLayerList()
    {
        List<string> list = new List<string>();
        return list.ToArray();
    }
}
