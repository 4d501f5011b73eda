// Stands in for PlayerPrefsX, the PlayerPrefs helper, which can't be had here: a bool is kept as the
// int 1 in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX {
	public static bool GetBool(string name) {
		return PlayerPrefs.GetInt(name) == 1;
	}
}
