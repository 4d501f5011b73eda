using UnityEngine;

/// <summary>
/// The race's touch buttons. The headlight button's press sets clickFara; DopFishki or MoveLR
/// clears it when it flashes the light.
/// </summary>
public class ButtonsControl : MonoBehaviour {

	public static ButtonsControl Instance;
	public bool clickFara;

	void Awake(){
		Instance = this;
	}
}
