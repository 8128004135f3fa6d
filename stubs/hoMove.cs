// Stand-in for hoMove, the outside waypoint-path mover: no path, it only moves its object up at
// speed units a second until it is paused.
using UnityEngine;

public class hoMove : MonoBehaviour {

	public float speed;
	bool paused;

	void Update () {
		if (!paused) {
			Vector3 position = transform.position;
			transform.position = new Vector3 (position.x, position.y + speed * Time.deltaTime, position.z);
		}
	}

	public void Pause () {
		paused = true;
	}

	public void Resume () {
		paused = false;
	}
}
