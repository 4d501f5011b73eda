// Stands in for the AdMob ad service, which can't be had here: it shows no ad and only says that one
// would show.
using UnityEngine;

public class AdMobBannerInterstitial : MonoBehaviour {
	public void ShowBanner() {
		Debug.Log("Ad: a banner would show here");
	}
}
