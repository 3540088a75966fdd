/*
 * Scrolls a texture on one material of this object's renderer by adding uvAnimationRate times
 * frame time to an offset every LateUpdate.
 */
using UnityEngine;

/// <summary>
/// スクロールするテクスチャ
/// </summary>
public class ScrollingUVs : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
    public int materialIndex = 0;

    private Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps accumulating while the renderer is disabled, so scrolling resumes
        // further along. At rate (1,0) and 60 fps it advances about 0.0167 per frame.
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        if( GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[ materialIndex ].SetTextureOffset( textureName, uvOffset);
        }
    }
}
