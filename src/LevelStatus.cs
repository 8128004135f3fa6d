/*
 * Keeps static flags for what this object is touching. The front and rear stop flags are set while
 * inside those colliders and cleared on exit. The pick or drop flag is set when the object touches
 * the point the level's current objective asks for. Start must find the level's Objectives2 before
 * the trigger callbacks read it.
 */
using UnityEngine;


public class LevelStatus : MonoBehaviour {

	public static bool isFrontColliderTriggered=false;
	public static bool isRearColliderTriggered;
	public static bool isPickPoint;
	public static bool isDropPoint;
	public GameObject levels;
	int level_no;
	Objectives2 myObjectives;
	public GameplayController2 gamePlayCont;

	void Start()
	{
		isFrontColliderTriggered=false;
		isRearColliderTriggered=false;
		level_no = PlayerPrefs.GetInt ("LevelID");
		// LevelID starts at 1, so level 1 reads child 0 of levels, then the second child of that
		// level.
		myObjectives = levels.transform.GetChild(level_no-1).GetChild(1).gameObject.GetComponent<Objectives2> ();
	}
	void OnTriggerStay(Collider other)
	{
		if (other.tag == "StopFrontCollider") {
			isFrontColliderTriggered = true;
		} 
		if (other.tag == "StopRearCollider") {
			isRearColliderTriggered = true;
		}

		// Only the parking point at index parkingObjectiveDone counts here. The step at
		// objectiveDone decides whether it sets the pick flag or the drop flag.
		if (PlayerPrefs.GetInt ("LevelID") == level_no && other.tag == myObjectives.parkingPointArray [myObjectives.parkingObjectiveDone].tag
		    && myObjectives.objectiveSeq [myObjectives.objectiveDone].Equals ("Pick")) {
			isPickPoint = true;
		}
		if (PlayerPrefs.GetInt ("LevelID") == level_no && other.tag == myObjectives.parkingPointArray [myObjectives.parkingObjectiveDone].tag
		    && myObjectives.objectiveSeq [myObjectives.objectiveDone].Equals ("Drop")) {
			isDropPoint = true;
		}

	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "StopFrontCollider") {
			isFrontColliderTriggered = false;
		} 
		if (other.tag == "StopRearCollider") {
			isRearColliderTriggered = false;
		}
	}
}
