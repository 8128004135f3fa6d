/*
 * Runs one passenger pick-up and drop-off level. Start activates the LevelID level, copies its
 * spots and passenger groups from the Objectives2 tagged objective, and shows only the first spot
 * and pick group. FixedUpdate drains parkingImage while LevelStatus reports both front and rear
 * colliders triggered at a point matching the current objective, and resets it when either clears.
 * At 0, Update sets the next group walking, advances the Objectives2 counters and starts
 * Switch_On_Next_Parking, which restores control after 3.8 seconds and shows the next spot. Once
 * all objectives are done, LevelComplete saves the result and loads GameOverScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayController2 : MonoBehaviour
{

	public Image parkingImage; //this thing shows time_out after which pickup point toggles or drop

	/// <summary>
	/// This field is static, so Start resets it. It is true while the drain timer runs, which stops
	/// FixedUpdate from calling InvokeRepeating again on every physics step.
	/// </summary>
	public static bool parkingImagebool = false;
	bool isLevelComplete;

	public float waitTime = 10f;
	int levelno;
	LevelStatus levelStausObject;

	public Transform[] drop_passanger_instentiate;
	public GameObject picDropCamera;
	public GameObject[] parking_spots;
	/// <summary>
	/// 1-based index into parking_spots of the spot currently shown.
	/// </summary>
	int current_spot_number;

	public GameObject[] pickPoint1Pass_spot;
	public GameObject[] pickPoint2Pass_spot;
	public GameObject[] pickPoint3Pass_spot;

	public GameObject[] dropPoint1Pass_spot;
	public GameObject[] dropPoint2Pass_spot;
	public GameObject[] dropPoint3Pass_spot;

	int pass_spot_number;
	public GameObject Text_for_nextParking;
	public GameObject levels;

	Objectives2 myObjectives;

	/// <summary>
	/// Counts of finished pick-ups and drop-offs. They choose which passenger group, 1 to 3, acts
	/// next, and Start zeroes them because statics survive scene loads.
	/// </summary>
	static int pickPassanger_counter ;
	static int dropPassanger_counter;

	public static int crashes;

	GameObject vehicle_selected;
	public TimerPerLevel time_counter;

	void Start ()
	{
		pickPassanger_counter = 0;
		dropPassanger_counter = 0;
		levelno = PlayerPrefs.GetInt ("LevelID");

		// The children of levels are in level order, so LevelID 1 is child 0, and LevelID must run
		// from 1 up to the child count.
		levels.transform.GetChild (levelno - 1).gameObject.SetActive (true);

		// The level's Objectives2 must be on its second child, and its objectiveSeq and counters
		// drive FixedUpdate and Update.
		myObjectives = levels.transform.GetChild (levelno - 1).GetChild (1).gameObject.GetComponent<Objectives2>();
		Debug.Log(levels.transform.GetChild (levelno - 1).GetChild (1).gameObject.name);

		// LevelStatus flags are static and may still hold the last run's collider state, so the
		// bar is hidden and time resumed only when neither collider is reported triggered.
		if (!LevelStatus.isFrontColliderTriggered && !LevelStatus.isRearColliderTriggered) {
			parkingImage.gameObject.SetActive (false);
			Time.timeScale = 1;
		}

		if (PlayerPrefs.GetInt ("LevelID") == levelno) {
			// Clears point state carried over from an earlier scene so no pick or drop starts from
			// it.
			LevelStatus.isPickPoint = false;
			LevelStatus.isDropPoint = false;
			parkingImagebool = false;
		}
		crashes = 0;


		// FindGameObjectWithTag returns only active objects, so an active object tagged objective
		// must exist by this point.
		Objectives2 objective_level_script = GameObject.FindGameObjectWithTag ("objective").GetComponent<Objectives2> ();

		// Slot 0 stays null so spots are numbered from 1. A parking_array of 3 gives length 4 with
		// spots at 1 to 3. At least one entry is needed, or index 1 below is out of range.
		parking_spots = new GameObject[objective_level_script.parking_array.Length + 1];
		for (int i = 1; i < parking_spots.Length; i++) {
			parking_spots [i] = objective_level_script.parking_array [i - 1];
			parking_spots [i].SetActive (false);
		}
		current_spot_number = 1;
		parking_spots [current_spot_number].SetActive (true);

		// The six arrays hold references to the level's own scene objects. Group 1 waits visible
		// for the first pick-up, and the rest stay hidden until their turn.
		pickPoint1Pass_spot = new GameObject[objective_level_script.pickPoint1Pass_array.Length];
		pickPoint2Pass_spot = new GameObject[objective_level_script.pickPoint2Pass_array.Length];
		pickPoint3Pass_spot = new GameObject[objective_level_script.pickPoint3Pass_array.Length];

		dropPoint1Pass_spot = new GameObject[objective_level_script.dropPoint1Pass_array.Length];
		dropPoint2Pass_spot = new GameObject[objective_level_script.dropPoint2Pass_array.Length];
		dropPoint3Pass_spot = new GameObject[objective_level_script.dropPoint3Pass_array.Length];

		for (int j = 0; j < pickPoint1Pass_spot.Length; j++) {
			pickPoint1Pass_spot [j] = objective_level_script.pickPoint1Pass_array [j];
			pickPoint1Pass_spot [j].SetActive (true);
			// Waiting passengers stand still, with path following off, an idle animation, and a
			// kinematic body so physics does not move them.
			pickPoint1Pass_spot [j].GetComponent<PathFinding> ().enabled = false;
			pickPoint1Pass_spot [j].GetComponent<Animation> ().CrossFade ("Idle_Combat_Base");
			pickPoint1Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = true;
		}

		for (int j = 0; j < pickPoint2Pass_spot.Length; j++) {
			pickPoint2Pass_spot [j] = objective_level_script.pickPoint2Pass_array [j];
			pickPoint2Pass_spot [j].SetActive (false);
		}

		for (int j = 0; j < pickPoint3Pass_spot.Length; j++) {
			pickPoint3Pass_spot [j] = objective_level_script.pickPoint3Pass_array [j];
			pickPoint3Pass_spot [j].SetActive (false);
		}

		for (int j = 0; j < dropPoint1Pass_spot.Length; j++) {
			dropPoint1Pass_spot [j] = objective_level_script.dropPoint1Pass_array [j];
			dropPoint1Pass_spot [j].SetActive (false);
		}
		for (int j = 0; j < dropPoint2Pass_spot.Length; j++) {
			dropPoint2Pass_spot [j] = objective_level_script.dropPoint2Pass_array [j];
			dropPoint2Pass_spot [j].SetActive (false);
		}
		for (int j = 0; j < dropPoint3Pass_spot.Length; j++) {
			dropPoint3Pass_spot [j] = objective_level_script.dropPoint3Pass_array [j];
			dropPoint3Pass_spot [j].SetActive (false);
		}
		Time.timeScale = 1.0f;
	}





	void decreaseHealthBar ()
	{
		// InvokeRepeating from FixedUpdate calls this. Each call removes deltaTime / waitTime of
		// the bar, so waitTime 10 with deltaTime 0.02 removes 0.002. Image clamps fillAmount to
		// 0..1, so the bar settles at exactly 0, which Update tests for.
		parkingImage.fillAmount -= 1.0f / waitTime * Time.deltaTime;
	}


	IEnumerator LevelComplete(float time)
	{
		// WaitForSeconds uses scaled time, so the delay does not advance while Time.timeScale is
		// 0.
		yield return new WaitForSeconds(time);
		// GameOver.GameStatus reads this string to open the level-complete dialog and unlock the
		// next level.
		PlayerPrefs.SetString ("GameOver", "LevelComplete");
		// Keeps the timer's value in a static field, which outlasts the scene load below.
		TimerPerLevel.time_remaining = time_counter.time;
		Application.LoadLevel ("GameOverScene");
	}

	IEnumerator Switch_On_Next_Parking ()
	{
		// The delay lets the pick/drop camera show the passengers walking before control returns.
		yield return new  WaitForSeconds (3.8f);
		// Clearing the collider flags makes FixedUpdate cancel and refill the bar. The point flags
		// stay false until they are set again.
		LevelStatus.isFrontColliderTriggered = false;
		LevelStatus.isRearColliderTriggered = false;
		LevelStatus.isPickPoint = false;
		LevelStatus.isDropPoint = false;
		picDropCamera.SetActive (false);
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>().enabled = true;
		// Undoes the freeze set in Update so the player can drive again.
		GameObject.FindGameObjectWithTag ("Player").GetComponentInParent<Rigidbody>().isKinematic = false;
		parking_spots [current_spot_number].SetActive (false);
		// Moves to the next spot. After the last one the index equals parking_spots.Length, and no
		// spot is shown.
		current_spot_number = current_spot_number + 1;
		if (current_spot_number < parking_spots.Length && parking_spots[current_spot_number] != null) {
			parking_spots [current_spot_number].SetActive (true);
		}	
		// With pick counter 1, group 2 is set waiting at its point, and with 2, group 3 is. A
		// count of 3 has no further group.
		if (pickPassanger_counter == 1) {
			for (int j = 0; j < pickPoint2Pass_spot.Length; j++) {				
				pickPoint2Pass_spot [j].SetActive (true);
				pickPoint2Pass_spot [j].GetComponent<PathFinding> ().enabled = false;
				pickPoint2Pass_spot [j].GetComponent<Animation> ().CrossFade ("Idle_Combat_Base");
				pickPoint2Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = true;
			}

		} 


		if (pickPassanger_counter == 2) {
			for (int j = 0; j < pickPoint3Pass_spot.Length; j++) {				
				pickPoint3Pass_spot [j].SetActive (true);
				pickPoint3Pass_spot [j].GetComponent<PathFinding> ().enabled = false;
				pickPoint3Pass_spot [j].GetComponent<Animation> ().CrossFade ("Idle_Combat_Base");
				pickPoint3Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = true;
			}
		}

		// The drop group that Update set walking is hidden once the delay ends.
		if (dropPassanger_counter == 1) {
			for (int j = 0; j < dropPoint1Pass_spot.Length; j++) {				
				dropPoint1Pass_spot [j].SetActive (false);			
			}
		}

		if (dropPassanger_counter == 2) {
			for (int j = 0; j < dropPoint2Pass_spot.Length; j++) {				
				dropPoint2Pass_spot [j].SetActive (false);				
			}
		}

		if (dropPassanger_counter == 3) {
			for (int j = 0; j < dropPoint3Pass_spot.Length; j++) {				
				dropPoint3Pass_spot [j].SetActive (false);				
			}
		}			
	}


	void FixedUpdate ()
	{
		// The bar runs only while both colliders are triggered, and parkingImagebool keeps the
		// timer from being started again on each physics step.
		if (LevelStatus.isFrontColliderTriggered && LevelStatus.isRearColliderTriggered && !parkingImagebool) {
			// The drain starts only when the point type matches the current objectiveSeq entry, so
			// stopping at a drop point while a Pick is due does nothing.
			if (PlayerPrefs.GetInt ("LevelID") == levelno && LevelStatus.isPickPoint &&  myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick") ) {
				parkingImagebool = true;
				parkingImage.gameObject.SetActive (true);
				// After 0.5 seconds, decreaseHealthBar repeats every 0.001 seconds until
				// cancelled.
				InvokeRepeating ("decreaseHealthBar", 0.5f, 0.001f);
			}
			if (PlayerPrefs.GetInt ("LevelID") == levelno && LevelStatus.isDropPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop")) {
				parkingImagebool = true;
				parkingImage.gameObject.SetActive (true);
				InvokeRepeating ("decreaseHealthBar", 0.5f, 0.001f);
			}
		}

		// Either collider clearing resets the attempt. Image clamps fillAmount, so 100 gives a
		// full bar.
		if (!LevelStatus.isFrontColliderTriggered || !LevelStatus.isRearColliderTriggered) {
			parkingImagebool = false;
			parkingImage.gameObject.SetActive (false);
			CancelInvoke ("decreaseHealthBar");
			parkingImage.fillAmount = 100;
		}
	}

	void Update ()
	{
		// isLevelComplete keeps LevelComplete from being started again on every frame of its delay.
		if (myObjectives.isAllObjectivesDone && !isLevelComplete) {
			isLevelComplete = true;
			Debug.Log ("All objectives done");
			StartCoroutine (LevelComplete (3.5f));
		}
		// Fires when the bar has drained to 0 at a pick point with Pick due. Clearing isPickPoint
		// first stops this branch from repeating on later frames while the bar stays at 0.
		if (PlayerPrefs.GetInt ("LevelID") == levelno && parkingImage.fillAmount == 0 && LevelStatus.isPickPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick")) {
			LevelStatus.isPickPoint = false;
			// Switches to the pick/drop camera and freezes the player's Rigidbody until
			// Switch_On_Next_Parking restores both.
			picDropCamera.SetActive (true);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>().enabled = false;
			CancelInvoke ("decreaseHealthBar");
			pickPassanger_counter++;
			GameObject.FindGameObjectWithTag ("Player").GetComponentInParent<Rigidbody>().isKinematic = true;

			// The new count chooses the group, so the first pick-up releases group 1, the second
			// group 2 and the third group 3. Turning on PathFinding and the walk animation and
			// clearing isKinematic lets them move.
			if (pickPassanger_counter == 1) {
				for (int j = 0; j < pickPoint1Pass_spot.Length; j++) {
					pickPoint1Pass_spot [j].GetComponent<PathFinding> ().enabled = true;
					pickPoint1Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
					pickPoint1Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = false;
				}

			} 
			if (pickPassanger_counter == 2) {
				for (int j = 0; j < pickPoint2Pass_spot.Length; j++) {
					pickPoint2Pass_spot [j].GetComponent<PathFinding> ().enabled = true;
					pickPoint2Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
					pickPoint2Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = false;
				}
			}
			if (pickPassanger_counter == 3) {
				for (int j = 0; j < pickPoint3Pass_spot.Length; j++) {
					pickPoint3Pass_spot [j].GetComponent<PathFinding> ().enabled = true;
					pickPoint3Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
					pickPoint3Pass_spot [j].GetComponent<Rigidbody> ().isKinematic = false;
				}
			}

			// The parking and arrow indices stop at their last element. With 4 parkingPointArray
			// entries, parkingObjectiveDone rises to 3 and stays there.
			if (myObjectives.parkingObjectiveDone < myObjectives.parkingPointArray.Length-1) {
				myObjectives.parkingObjectiveDone += 1;
			}
			if (myObjectives.arrowDirectionDone < myObjectives.arrowDirection.Length-1) {
				myObjectives.arrowDirectionDone += 1;
			}
			myObjectives.objectiveDone +=1;
			// Started by name as a coroutine, it restores the camera and the player after 3.8
			// seconds.
			StartCoroutine ("Switch_On_Next_Parking");
		}

		// Runs the same sequence as the pick branch, for a drop point with Drop due.
		if (PlayerPrefs.GetInt ("LevelID") == levelno && parkingImage.fillAmount == 0 && LevelStatus.isDropPoint && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop")) {
			LevelStatus.isDropPoint = false;
			picDropCamera.SetActive (true);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera>().enabled = false;
			CancelInvoke ("decreaseHealthBar");
			dropPassanger_counter++;
			GameObject.FindGameObjectWithTag ("Player").GetComponentInParent<Rigidbody>().isKinematic = true;

			if (dropPassanger_counter == 1) {
				for (int j = 0; j < dropPoint1Pass_spot.Length; j++) {
					dropPoint1Pass_spot [j].SetActive (true);
					// Each drop passenger is placed at the matching drop_passanger_instentiate
					// entry, so that array needs at least as many entries as the largest drop
					// group.
					dropPoint1Pass_spot [j].transform.position = drop_passanger_instentiate [j].transform.position;
					dropPoint1Pass_spot [j].GetComponent<PathFinding> ().enabled = true;	
					dropPoint1Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
				}

			}

			if (dropPassanger_counter == 2) {
				for (int j = 0; j < dropPoint2Pass_spot.Length; j++) {
					dropPoint2Pass_spot [j].SetActive (true);
					dropPoint2Pass_spot [j].transform.position = drop_passanger_instentiate [j].transform.position;
					dropPoint2Pass_spot [j].GetComponent<PathFinding> ().enabled = true;	
					dropPoint2Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
				}
			}

			if (dropPassanger_counter == 3) {
				for (int j = 0; j < dropPoint3Pass_spot.Length; j++) {
					dropPoint3Pass_spot [j].SetActive (true);
					dropPoint3Pass_spot [j].transform.position = drop_passanger_instentiate [j].transform.position;
					dropPoint3Pass_spot [j].GetComponent<PathFinding> ().enabled = true;	
					dropPoint3Pass_spot [j].GetComponent<Animation> ().CrossFade ("Move_Walk225");
				}
			}

			if (myObjectives.parkingObjectiveDone < myObjectives.parkingPointArray.Length-1) {
				myObjectives.parkingObjectiveDone += 1;
			}
			if (myObjectives.arrowDirectionDone < myObjectives.arrowDirection.Length-1) {
				myObjectives.arrowDirectionDone += 1;
			}
			myObjectives.objectiveDone+=1;
			StartCoroutine ("Switch_On_Next_Parking");


		}








	}

}
