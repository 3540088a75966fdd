using UnityEngine;

public class LayerAutoSet : MonoBehaviour
{
    public string layerName;

    // Start is called before the first frame update
    void Start()
    {
        // layerName must match a layer defined in the project.
        gameObject.layer = LayerMask.NameToLayer(layerName);
    }

}
