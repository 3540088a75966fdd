using UnityEngine;

public class Periferics_state : MonoBehaviour
{
    /// <summary>
    /// This is static, so one value drives every instance. CPU_States writes it every frame.
    /// </summary>
    public static bool encendido;

    public Renderer Luces;

    // Start is called before the first frame update
    void Start()
    {
        Luces = gameObject.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!encendido)
            {
                // The keyword is enabled in both branches so that the black or white emission
                // colour is applied.
                Luces.material.EnableKeyword("_EMISSION"); 
                Luces.material.SetColor("_EmissionColor", Color.black);
            }
            else
            {
                Luces.material.EnableKeyword("_EMISSION"); 
                Luces.material.SetColor("_EmissionColor", Color.white);
            }
    }
}
