using UnityEngine;

/// <summary>
/// Counts the level's time down in scaled time. time_remaining is static so that it outlives the
/// load of the result screen.
/// </summary>
public class TimerPerLevel : MonoBehaviour {

	public float time;
	public static float time_remaining;

	void Update () {
		if (time > 0) {
			time -= Time.deltaTime;
			if (time <= 0) {
				time = 0;
				PlayerPrefs.SetString ("GameOver", "Time'sUp");
				Application.LoadLevel ("GameOverScene");
			}
		}
	}
}
