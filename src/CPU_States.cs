/*
 * Animates a CPU prop and drives the shared screen and peripheral state. While State is on, it
 * spins the two coolers, lights the emission, and steps the static Screen_State flags through a
 * boot sequence timed by a clamped seconds counter. While off, it blacks the emission, turns
 * peripherals off, raises OFF_State every frame and rewinds the counter. Broken is only pushed to
 * Screen_State when true.
 */
using UnityEngine;

public class CPU_States : MonoBehaviour
{
    public bool State;
    public bool Broken;

    Color LuzColor;

    Transform Cooler1;
    Transform Cooler2;

    Renderer CPUM;

    float segundero ;


    // Start is called before the first frame update
    void Start()
    {
        Cooler1 = this.transform.Find("Cooler 1");
        Cooler2 = this.transform.Find("Cooler 2");

        CPUM = gameObject.GetComponent<Renderer>();

        LuzColor= new Color (0f, 0.462069f, 1f);

    }

    // Update is called once per frame
    void Update()
    {
        if(State)
        {
            // The counter stops growing once it reaches 10, so the boot sequence ends after its
            // last stage instead of overflowing.
            if(segundero<10f)
                segundero+= Time.deltaTime;
            
            
            // Truncation gives whole seconds. For example, 5.7 becomes 5, so each stage lasts one
            // full second.
            int segundo = (int) segundero;

            // Minus 500 degrees per second, scaled by frame time, so the spin rate does not depend
            // on frame rate.
            float speed = Time.deltaTime*-50f*10f ;

            Cooler1.transform.Rotate(speed,0 ,0);
            Cooler2.transform.Rotate(0,speed ,0);

            CPUM.material.SetColor("_EmissionColor", LuzColor);

           

            
           
            Periferics_state.encendido= true;


            // At second 5, Screen1 is shown. At every other second the else branch raises Screen2,
            // and at second 7 the next check clears it again and raises Screen3, so that second
            // ends with Screen3.
            if(segundo==5)
            {
                Screen_State.Screen2= false;
                Screen_State.Screen1= true;
            }
            else
            {
                Screen_State.Screen2= true;
            }

            if(segundo==7)
            {
                Screen_State.Screen2= false;
                Screen_State.Screen3= true;
            }
            

            

        }
        else
        {
                CPUM.material.SetColor("_EmissionColor", Color.black);

                Periferics_state.encendido= false;

                

                Screen_State.Screen1= false;
                Screen_State.Screen2= false;
                Screen_State.Screen3= false;
                Screen_State.OFF_State= true;

                // Rewinding the counter makes each power-on replay the boot sequence from zero.
                segundero= 0f;
        }

        // Only a true value is written, so this component never clears Screen_State.Broken.
        if(Broken == true)
        {
            Screen_State.Broken= Broken;
            
        }

    }
}
