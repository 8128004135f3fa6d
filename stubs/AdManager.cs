// Stand-in for AdManager, the outside ad service: it shows no ad and only says what was asked.
using UnityEngine;

public class AdManager : MonoBehaviour {

	public void start_ad () {
		Debug.Log ("AdManager: start_ad (no ad shown)");
	}

	public void ShowAdmobInterstitial () {
		Debug.Log ("AdManager: ShowAdmobInterstitial (no ad shown)");
	}
}
