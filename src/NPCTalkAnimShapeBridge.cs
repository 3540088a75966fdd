/*
 * Applies a stored list of blend-shape data to the face of a linked NPC talk setup, through its
 * skin utility, when Exec is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPC会話シーケンス用のブレンドシェイプ適用ブリッジ
/// カスタム実装
/// </summary>
public class NPCTalkAnimShapeBridge : MonoBehaviour {
    public List<BlendShapeData> shapeData;
    public NPCTalkAnimSetting npcAnim;


    public void Exec() {
        // Depends on the linked setup already having its skinUtil assigned.
        npcAnim.skinUtil.SetBlendShape(shapeData, true, true);
    }



}
