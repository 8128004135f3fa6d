/*
 * Opens store pages: rateUsLink builds this app's store listing address from PACKAGE_NAME, and
 * moreAppsLink opens the publisher search.
 */
using UnityEngine;

public class AGameUtils : MonoBehaviour {
	public static string PACKAGE_NAME = "com.simulation.coach.bus.driver.driving.night.duty2017";

	public static string MORE_APPS_URL = "market://search?q=pub:SynoVan";

	public static void rateUsLink() {
		string url = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME + "&hl=en";
		Application.OpenURL(url);
	}

	public static void moreAppsLink() {
		Application.OpenURL(MORE_APPS_URL);
	}
}
