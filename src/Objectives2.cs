using UnityEngine;

/// <summary>
/// One level's stops, passenger groups and steps. The gameplay scripts move the counters on; this
/// shows the arrow to the current stop and marks the level done at the closing step.
/// </summary>
public class Objectives2 : MonoBehaviour {

	public GameObject[] parking_array;
	public GameObject[] parkingPointArray;
	public GameObject[] arrowDirection;

	public GameObject[] pickPoint1Pass_array;
	public GameObject[] pickPoint2Pass_array;
	public GameObject[] pickPoint3Pass_array;

	public GameObject[] dropPoint1Pass_array;
	public GameObject[] dropPoint2Pass_array;
	public GameObject[] dropPoint3Pass_array;

	// "Pick" or "Drop" for each stop, then one closing entry such as "Done", so that indexing with
	// objectiveDone stays in range after the last stop.
	public string[] objectiveSeq;
	public int objectiveDone;
	public int parkingObjectiveDone;
	public int arrowDirectionDone;
	public bool isAllObjectivesDone;

	void Update () {
		if (objectiveDone >= objectiveSeq.Length - 1) {
			isAllObjectivesDone = true;
		}
		for (int i = 0; i < arrowDirection.Length; i++) {
			arrowDirection [i].SetActive (i == arrowDirectionDone);
		}
	}
}
