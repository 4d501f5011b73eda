/*
 * Turns scene fog on only when the saved LowGraphic setting is 0.
 */
using UnityEngine;

public class DetailControl : MonoBehaviour {
    
    public GameObject particles;
	int lowGr;
    void Start () {
		lowGr = PlayerPrefs.GetInt ("LowGraphic");
		if (lowGr == 0) {
						RenderSettings.fog = true;
				} else {
			RenderSettings.fog = false;
				}
    }
    
    void Update () {
        
    }

}
