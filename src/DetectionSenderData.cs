/*
 * Message payload published on the broker when a detection happens; senders may leave the clip and
 * shape data null.
 */
using Animancer;
using SensorToolkit;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
using DunGen;
using UnityEngine;
using UniRx;
using BehaviorDesigner.Runtime;

//検出情報
public class DetectionSenderData
{
    /// <summary>
    /// The object that subscribers treat as the detected position or target.
    /// </summary>
    public GameObject target;
    public AnimationClip lookAnimClip;
    public BlendShapeDataList shapeData;
}
