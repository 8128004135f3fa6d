/*
 * Builds every scene in code and registers the builders with the player loop, which runs one after
 * clearing the old scene's objects. Each builder creates the objects that the scripts look up by
 * name or tag, and fills in the scripts' public fields. Lookups see only active objects and return
 * the first in creation order, so names repeated in all fifteen levels, such as Stop1, resolve to
 * the one level that is switched on. Creation order also sets the order in which the scripts'
 * Start runs in the first frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scene files: each scene's builder creates, in code, the objects that its
/// scripts look up or name in their public fields, and sets those fields.
/// </summary>
public static class Scenes {

	public static void Register () {
		// The order gives the build indices used by Application.LoadLevel: MainMenuScene 0,
		// LevelSelectionScene 1, GamePlay 2, GameOverScene 3.
		PlayerLoop.SetBuildOrder (("MainMenuScene", MainMenu), ("LevelSelectionScene", LevelSelection),
			("GamePlay", GamePlay), ("GameOverScene", GameOverScreen));
	}

	/// <summary>
	/// The parent is set before the active flag, and a child counts as active only while its parent
	/// does, so children of an inactive parent stay out of lookups.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged", bool active = true) {
		GameObject made = new GameObject (name) { tag = tag };
		if (parent != null) {
			made.transform.SetParent (parent.transform);
		}
		made.SetActive (active);
		return made;
	}

	static GameObject Placed (string name, GameObject parent, float x, float y) {
		GameObject made = Make (name, parent);
		made.transform.position = new Vector3 (x, y, 0);
		return made;
	}

	// Every scene has the main camera and the ad service.
	static GameObject Common () {
		GameObject camera = Make ("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<AudioSource> ();
		Make ("AdManager", tag: "ads_obj").AddComponent<AdManager> ();
		return camera;
	}

	static void MainMenu () {
		Common ();
		MainMenuScene menu = Make ("MainMenuScene").AddComponent<MainMenuScene> ();
		menu.logoImage = Make ("Logo");
		menu.playBtn = Make ("Play");
		menu.moreAppBtn = Make ("MoreApps");
		menu.loadingImage = Make ("Loading");
		menu.exitDialogue = Make ("ExitDialog");
	}

	static void LevelSelection () {
		Common ();
		// Fifteen level buttons named "1" to "15", each with a placeholder sprite loaded by its
		// path and a child named Lock followed by the number.
		for (int i = 1; i <= 15; i++) {
			GameObject button = Make (i.ToString ());
			button.AddComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/LevelSelection/" + i + "_1");
			button.AddComponent<Button> ();
			Make ("Lock" + i, button);
		}
		LevelSelectionScene selection = Make ("LevelSelectionScene").AddComponent<LevelSelectionScene> ();
		selection.loadImage = Make ("Loading");
		selection.lockImage = Make ("LockDialog");
		selection.okBtn = Make ("OK", selection.lockImage);
	}

	static void GamePlay () {
		GameObject camera = Common ();
		GameObject levels = Make ("levels");
		Transform[] startPoints = new Transform[15];
		for (int n = 1; n <= 15; n++) {
			// All levels are built inactive, so their repeated names stay out of lookups until one
			// is switched on; the tests expect the level picked by LevelID to show.
			startPoints [n - 1] = Level (Make ("Level" + n, levels, active: false), n);
		}

		GameObject pickDropCamera = Make ("PickDropCamera", active: false);
		pickDropCamera.AddComponent<Camera> ();
		GameObject dialog = Make ("ObjectiveDialog");
		GameObject bus = Make ("CityBus", tag: "Player");
		bus.AddComponent<Rigidbody> ();
		Objectives objectives = bus.AddComponent<Objectives> ();
		objectives.Bus = bus;
		objectives.objectiveText = Make ("ObjectiveText", dialog).AddComponent<Text> ();
		// Index n-1 holds level n's start point, which is placed at x = n * 100; for level 3 the
		// tests expect the coach at x 300.
		objectives.BusPosition = startPoints;
		objectives.heartLife = new[] { Make ("Heart1"), Make ("Heart2"), Make ("Heart3") };
		objectives.pickDropCamera = pickDropCamera;
		objectives.mainCamera = camera;
		LevelStatus status = bus.AddComponent<LevelStatus> ();
		status.levels = levels;
		Make ("Wall").AddComponent<Collider> ();

		GameplayController2 gameplay = Make ("GameplayController2").AddComponent<GameplayController2> ();
		gameplay.parkingImage = Make ("ParkingBar").AddComponent<Image> ();
		gameplay.picDropCamera = pickDropCamera;
		// The door points stand at (5, 1, 0) and (5, 2, 0); the tests expect the second passenger
		// of a drop group to end at DoorPoint2.
		gameplay.drop_passanger_instentiate = new[] { Placed ("DoorPoint1", null, 5, 1).transform, Placed ("DoorPoint2", null, 5, 2).transform };
		gameplay.levels = levels;
		gameplay.time_counter = Make ("Timer").AddComponent<TimerPerLevel> ();
		gameplay.time_counter.time = 240;
		status.gamePlayCont = gameplay;

		// Made after GameplayController2, so that its Start freezes the game behind the dialog.
		GamePlayController controller = Make ("GamePlayController").AddComponent<GamePlayController> ();
		controller.pauseGameDialogueBg = Make ("PausePanel");
		controller.gameObjectiveDialog = dialog;
		controller.okBtn = Make ("OK", dialog);
		controller.playContinueBtn = Make ("Play", dialog);
	}

	// Child 0 the road, child 1 the objectives; four stops, two passengers in each of the first two
	// pick and drop groups, an arrow to each stop, and the coach's start point.
	static Transform Level (GameObject level, int n) {
		Make ("Road", level);
		Objectives2 objectives = Make ("Objectives", level, "objective").AddComponent<Objectives2> ();
		// Four stops and a closing step, so Objectives2 marks the level done once objectiveDone
		// reaches 4.
		objectives.objectiveSeq = new[] { "Pick", "Drop", "Pick", "Drop", "Done" };
		// Both fields get the same array, so a change made through one shows through the other.
		objectives.parking_array = objectives.parkingPointArray = Enumerable.Range (1, 4).Select (s => Stop (level, s)).ToArray ();
		objectives.arrowDirection = Enumerable.Range (1, 4).Select (s => Make ("Arrow" + s, level)).ToArray ();
		objectives.pickPoint1Pass_array = Passengers (level, "Pick1");
		objectives.pickPoint2Pass_array = Passengers (level, "Pick2");
		objectives.pickPoint3Pass_array = new GameObject[0];
		objectives.dropPoint1Pass_array = Passengers (level, "Drop1");
		objectives.dropPoint2Pass_array = Passengers (level, "Drop2");
		objectives.dropPoint3Pass_array = new GameObject[0];
		// Only level 2 gets the elevator, which hoMove moves up one unit a second, and its slider;
		// the slider hangs under the level, not the elevator.
		if (n == 2) {
			GameObject elevator = Make ("Elevator", level);
			elevator.AddComponent<hoMove> ().speed = 1;
			Make ("ElevatorControl", elevator).AddComponent<ElevatorControl> ().control_slider = Make ("Slider", level).AddComponent<Slider> ();
		}
		return Placed ("Start", level, n * 100, 0).transform;
	}

	static GameObject Stop (GameObject level, int s) {
		// Each stop is tagged with its own name and has its own collider, plus front and rear
		// child colliders whose tags are shared by all stops; the tests stand the coach in all
		// three to park.
		GameObject stop = Make ("Stop" + s, level, "Stop" + s);
		stop.AddComponent<Collider> ();
		Make ("Front" + s, stop, "StopFrontCollider").AddComponent<Collider> ();
		Make ("Rear" + s, stop, "StopRearCollider").AddComponent<Collider> ();
		return stop;
	}

	static GameObject[] Passengers (GameObject level, string group) {
		// Two passengers per group, named like Pick1A and Pick1B and tagged passenger; Show
		// reports one as walking while its PathFinding is enabled.
		return new[] { "A", "B" }.Select (p => {
			GameObject passenger = Make (group + p, level, "passenger");
			passenger.AddComponent<PathFinding> ();
			passenger.AddComponent<Animation> ();
			passenger.AddComponent<Rigidbody> ();
			return passenger;
		}).ToArray ();
	}

	static void GameOverScreen () {
		Common ();
		GameOver over = Make ("GameOver").AddComponent<GameOver> ();
		// The result dialogs are built hidden; the tests expect TimesUpDialog to show once the
		// level's time has run out.
		over.levelCompleteDialog = Make ("LevelCompleteDialog", active: false);
		over.NextButton = Make ("Next", over.levelCompleteDialog);
		over.timesUpDialog = Make ("TimesUpDialog", active: false);
		over.rateUsDialog = Make ("RateUsDialog", active: false);
		over.gameoverDialog = Make ("LevelFailedDialog", active: false);
		Make ("Tag", over.gameoverDialog).AddComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GameOver/LevelFailed");
		Make ("Restart_1", over.gameoverDialog);
		Make ("Next", over.gameoverDialog);
		over.restart2 = Make ("restart2", active: false);
		over.loadingImage = Make ("Loading");
	}
}
