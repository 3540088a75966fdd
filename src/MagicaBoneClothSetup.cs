using System.Collections.Generic;
using MagicaCloth;
using UnityEngine;

public class MagicaBoneClothSetup : MonoBehaviour
{
    public List<Transform> rootList;

    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetRoot() {
        gameObject.GetComponent<MagicaBoneCloth>();
    }
}
