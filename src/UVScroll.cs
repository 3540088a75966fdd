using UnityEngine;
using DG.Tweening;


public class UVScroll : MonoBehaviour
{
    public Material mat;
    public float scrollX = 0;
    public float scrollY = 0;
    public Vector2 offset;
    // Start is called before the first frame update
    void Start()
    {
        offset = mat.mainTextureOffset;
    }

    // Update is called once per frame
    void Update()
    {
        // Scroll speeds are in UV units per second, and the offset keeps growing: 0.5 over 10 s
        // gives 5.
        offset.x += scrollX * Time.deltaTime;
        offset.y += scrollY * Time.deltaTime;
        mat.mainTextureOffset = offset;
    }
}
