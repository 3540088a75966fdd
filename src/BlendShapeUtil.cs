/*
 * Drives the blend shape weights of a child skinned mesh. SetBlendShape applies a list of named
 * weights, either at once or as short tweens. ResetBlendShape zeroes every weight, and SetData
 * stores the current non-zero weights into the shape asset's list. Eye blinking is turned off
 * while a shape is applied and back on after a reset, and state records which of the two holds.
 * PreviewShape steps through single shapes at full weight, driven by two input buttons in Update
 * when debugMode is on.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;
using CrazyMinnow.SALSA;
public class BlendShapeUtil : MonoBehaviour
{
    public ShapeState state;
    bool debugMode = true;

    public enum ShapeState
    {
        NOMAL,
        SHAPE
    }
    public SkinnedMeshRenderer skin;
    public Eyes eyes;
    public Salsa salsa;
    public CrazyMinnow.SALSA.TextSync.SalsaTextSync textSync;
    public AudioSource audio;
    public Rewired.Player _player;
    void Start()
    {
        debugMode = false;
        if (debugMode == true)
        {
            _player = Rewired.ReInput.players.GetPlayer(0);
            BlinkEnabled(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (debugMode == true)
        {
            if (_player.GetButtonDown("BSNext"))
            {
                PreviewShape();
            }
            if (_player.GetButtonDown("BSPrev"))
            {
                PreviewShape(true);
            }
        }
    }
    /// <summary>
    /// Index of the shape that PreviewShape shows next, kept within 0 to blendShapeCount-1 by the
    /// wrap at the end of that method.
    /// </summary>
    [SerializeField]
    int _currentIndex;
    public BlendShapeDataList shape;
    /// <summary>
    /// Compares each mesh shape name against every entry in bd. Entries whose names the mesh lacks
    /// are ignored, and unlisted shapes keep their weight unless isReset zeroed them first.
    /// </summary>
    public void SetBlendShape(List<BlendShapeData> bd, bool isReset = true, bool isTween = false)
    {
        if (isReset)
        {
            ResetBlendShape();

        }

        // Comes after the reset because ResetBlendShape turns blinking back on, so blinking stays
        // off while the shape is applied.
        BlinkEnabled(false);
        for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
        {
            var shapeName = skin.sharedMesh.GetBlendShapeName(i);
            for (int j = 0; j < bd.Count; j++)
            {
                if (bd[j].shapeName == shapeName)
                {
                    if (isTween == false)
                    {
                        skin.SetBlendShapeWeight(i, bd[j].value);
                    }
                    else
                    {
                        // Copies i because the lambdas run later, during the tween, when the
                        // shared loop variable would already hold a later value.
                        int ix = i;
                        // Tweens from the current weight to the target over 0.2 seconds, while
                        // state below becomes SHAPE at once, before the tween ends.
                        DOTween.To(() => skin.GetBlendShapeWeight(ix), x => skin.SetBlendShapeWeight(ix, x), bd[j].value, 0.2f);

                    }
                }
            }

        }

        state = ShapeState.SHAPE;
    }
    public void ResetBlendShape()
    {
        if (skin != null)
        {
            for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
            {
                skin.SetBlendShapeWeight(i, 0);
            }

        }
        state = ShapeState.NOMAL;
        BlinkEnabled(true);
    }

    public void BlinkEnabled(bool value)
    {
        if (eyes != null)
        {
            eyes.blinkEnabled = value;
        }
    }
    public void BlendShapeList()
    {
        for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
        {
            Debug.Log(skin.sharedMesh.GetBlendShapeName(i));
        }
    }
    public void SetData()
    {
        // Replaces the list rather than appending, and keeps only weights above zero. For example,
        // weights 0, 35, 0, 100 store the second and fourth shapes, and SetBlendShape with isReset
        // restores the zeros.
        shape.data = new List<BlendShapeData>();
        for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
        {
            var shapeName = skin.sharedMesh.GetBlendShapeName(i);
            var value = skin.GetBlendShapeWeight(i);

            if (value > 0)
            {
                var bd = new BlendShapeData();
                bd.shapeName = shapeName;
                bd.value = value;
                shape.data.Add(bd);
            }
        }

    }
    /// <summary>
    /// Each reference gets the first matching component on this object or its children, or null if
    /// there is none.
    /// </summary>
    public void GetBlendShapeComponents()
    {
        skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        eyes = gameObject.GetComponentInChildren<Eyes>();
        salsa = gameObject.GetComponentInChildren<Salsa>();
        textSync = gameObject.GetComponentInChildren<CrazyMinnow.SALSA.TextSync.SalsaTextSync>();
        audio = gameObject.GetComponentInChildren<AudioSource>();

    }
    /// <summary>
    /// Zeroes every weight, then sets only the shape at _currentIndex to 100 and logs its name, so
    /// the shape shown is the one before the step.
    /// </summary>
    public void PreviewShape(bool isPrev = false)
    {
        for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
        {
            var shapeName = skin.sharedMesh.GetBlendShapeName(i);

            skin.SetBlendShapeWeight(i, 0);

        }
        for (int i = 0; i < skin.sharedMesh.blendShapeCount; i++)
        {
            var shapeName = skin.sharedMesh.GetBlendShapeName(i);
            if (i == _currentIndex)
            {
                Debug.Log(shapeName);
                skin.SetBlendShapeWeight(i, 100);
            }

        }

        // Steps with wraparound: with 5 shapes, next from 4 gives 0, and prev from 0 gives 4.
        if (!isPrev)
        {
            _currentIndex++;

            if (_currentIndex >= skin.sharedMesh.blendShapeCount)
            {
                _currentIndex = 0;
            }
        }
        else
        {
            _currentIndex--;

            if (_currentIndex == -1)
            {
                _currentIndex = skin.sharedMesh.blendShapeCount - 1;
            }
        }
    }
}
