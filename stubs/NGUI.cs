// Stands in for NGUI, the interface kit, which can't be had here: the label and the sprite that the
// game's scripts fill, with only the members they call.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour {
	public float fillAmount = 1f;
}
