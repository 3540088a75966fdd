using UnityEngine;

/// <summary>
/// ゴーストエフェクトを生成する例
/// </summary>
public class GhostEffectView : MonoBehaviour
{

    // @note Color settings

    /// <summary>ゴーストの色</summary>
    public Color ghostColor = Color.white;

    /// <summary>フレネル効果の強さ</summary>
    public float fresnelStrength = 0.8f;

    /// <summary>フレネル効果の色の強さ</summary>
    public float fresnelColorStrength = 1.2f;



    // @note Fade settings

    /// <summary>透明度の開始値</summary>
    public float alpha = 0.8f;

    /// <summary>フェードアウトにかける時間</summary>
    public float fadeoutTime = 1.5f;


    public GhostEffect effect;
    public float mainTexStrength;
    public bool effectEnabled;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While enabled, a ghost is requested every frame, so the count depends on frame rate: 60
        // per second at 60 fps.
        if (effectEnabled)
        {
            effect.CreateGhostEffectObject(ghostColor, fresnelStrength, fresnelColorStrength, alpha, fadeoutTime, mainTexStrength);
        }
    }
}
