/*
 * Each frame reads the slider and pauses or resumes the parent hoMove by threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElevatorControl : MonoBehaviour {

	public Slider control_slider;
	private float speed;

	// Use this for initialization
	void Start () {
		// Used only for the log below; Update replaces it with the slider value.
		speed = this.GetComponentInParent<hoMove> ().speed;
		Debug.Log ("control_slider. value: " + control_slider.value);
		Debug.Log ("ho move speed : " + speed);
	}
	
	// Update is called once per frame
	void Update () {
		speed = control_slider.value;
		Debug.Log ("control_slider. value in UPDATE: " + control_slider.value);
		Debug.Log ("ho move speed in UPDATE : " + speed);

		// Between 0.02 and 0.04 neither call runs, so the current state holds.
		if (speed <= 0.02) {
			GetComponentInParent<hoMove>().Pause();
		}
		if (speed >= 0.04f) {
			GetComponentInParent<hoMove>().Resume();
		}
	}
}
