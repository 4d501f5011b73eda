/*
 * Flashes the front light for 1.5 seconds after each headlight press reported by ButtonsControl,
 * and keeps it off otherwise.
 */
using UnityEngine;

public class MoveLR : MonoBehaviour {

    
    public Light front_Fara;
    float timeLighting;
    float kk1;
    float kk2;

    // Use this for initialization
    void Start () {

        
        // Needs a child named FrontFara that carries a Light.
        front_Fara = transform.FindChild("FrontFara").gameObject.GetComponent<Light>();

        front_Fara.enabled = false;
    }
    
    // Update is called once per frame
    void FixedUpdate () {
	    

        //FARA

        if (timeLighting > 0)
        {
            timeLighting -= Time.deltaTime;

            // Over the 1.5 seconds the light is on above 1, off between 1 and 0.5, and on below
            // 0.5; at exactly 1 or 0.5 it keeps its previous state.
            if (timeLighting > 1)
            {
                front_Fara.enabled = true;

            }
            if (timeLighting < 1 && timeLighting > 0.5f)
            {
                front_Fara.enabled = false;



            }
            if (timeLighting < 0.5f && timeLighting > 0f)
            {
                front_Fara.enabled = true;


            }
        }
        else
        {
           
            front_Fara.enabled = false;
        }




        if (ButtonsControl.Instance.clickFara)
        {
            // Clearing the shared flag consumes the press, so each press restarts the flash once.
            ButtonsControl.Instance.clickFara = false;
            timeLighting = 1.5f;
        }

    }
}
