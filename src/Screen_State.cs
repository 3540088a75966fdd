/*
 * Maps static screen flags, shared by every instance and set elsewhere by CPU_States, onto a
 * screen material each frame. The flags choose a vertical texture offset that picks one screen
 * image. Broken sets the detail normal scale, and OFF_State blacks the emission. Each raised flag
 * clears the others, so one frame settles on a single screen.
 */
using UnityEngine;

public class Screen_State : MonoBehaviour
{
    public static bool Screen1;
    public static bool Screen2;
    public static bool Screen3;
    public static bool OFF_State;
    public static bool Broken;

    public  Renderer Screen;

    Vector2 med;

    float standar = 1f;

    float tamano;
    float tamano_v;

    // Start is called before the first frame update
    void Start()
    {
        // The public Screen field is overwritten with this object's own renderer.
        Screen= gameObject.GetComponent<Renderer>();

        // Start clears Screen1, Screen2 and Broken but leaves Screen3 and OFF_State as they were.
        Screen1 = false;
        Screen2 = false;
        
        Broken = false;

        tamano= standar;
        tamano_v= standar;

        

        
    }

    // Update is called once per frame
    void Update()
    {
        // Evaluated before the screen checks, so a Broken flag cleared later in this frame still
        // shows broken for this frame.
        if(Broken==true)
        {
            
            Screen.material.SetFloat("_DetailNormalMapScale", -15f);
        }
        else
        {
            
            Screen.material.SetFloat("_DetailNormalMapScale", 0f);
        }

        
        // These checks run in order and each one may assign tamano, so the last to assign wins; the
        // Screen1 default is skipped while Screen3 holds. Setting any screen flag also clears Broken.
        if(Screen3 == true)
        {
            Screen2 = false;
            Screen1 = false;
            OFF_State = false;
            Broken= false;

            tamano= -1f;
            tamano_v= standar;
        }
            else
            {   
                tamano= standar;
                tamano_v= standar;
            }
        
        // If Screen1 and Screen2 are both raised, this block clears Screen2 and the result is the
        // -0.186 offset. If Screen1 and Screen3 both start raised, the Screen3 block has already
        // cleared Screen1 and the offset stays -1.
        if(Screen1 == true)
        {
            Screen2 = false;
            Screen3 = false;
            OFF_State = false;
            Broken= false;

            tamano= -0.186f;
            tamano_v= standar;
        }
            else if(Screen3 == false)
            {   
                tamano= standar;
                tamano_v= standar;
            }
        

        if(Screen2 == true)
        {
            Screen1 = false;
            Screen3 = false;
            OFF_State = false;
            Broken= false;

            tamano= -0.372f;
            tamano_v= standar;
        }
        

        // OFF_State clears itself, so it blacks the emission only for frames in which something
        // raised it again. CPU_States raises it every frame while off.
        if(OFF_State == true)
        {
                Screen1 = false;
                Screen2 = false;
                Screen3 = false;
                OFF_State = false;
                Broken= false;

                tamano= -0.372f;
                tamano_v= standar;

                Screen.material.SetColor("_EmissionColor", Color.black);
        }
        else
        {
            Screen.material.SetColor("_EmissionColor", Color.white);
        }
        
        
        
        

        
        // The horizontal offset is always standar, 1. The vertical offset picks the image, for
        // example -0.372 for Screen2 or the off state.
        Screen.material.mainTextureOffset = new Vector2(tamano_v, tamano);

        
        
        
    }
}
