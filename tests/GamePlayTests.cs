/*
 * Plays the GamePlay scene through its scripts' public button methods and through contacts sent to
 * the coach, in 0.1-second frames. Level stores the level number in prefs, opens the scene and
 * runs one frame. Park stands the coach in a stop's three triggers for a span of frames. Shown
 * asks whether an active object of that name exists. The expected numbers come from the scene as
 * Scenes builds it, such as the start point at x = level * 100.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest {

	/// <summary>
	/// Set before the scene opens, so the value is already there when the first frame runs.
	/// </summary>
	static GamePlayController Level (int levelId) {
		PlayerPrefs.SetInt ("LevelID", levelId);
		Open ("GamePlay");
		return Script<GamePlayController> ("GamePlayController");
	}

	static void Hit (string name) {
		GameObject.Find ("CityBus").SendMessage ("OnCollisionEnter", new Collision (GameObject.Find (name)));
	}

	// The coach stands in the stop's front, rear and own triggers for that long.
	static void Park (int stop, float seconds) {
		GameObject bus = GameObject.Find ("CityBus");
		Collider[] triggers = { Script<Collider> ("Front" + stop), Script<Collider> ("Rear" + stop), Script<Collider> ("Stop" + stop) };
		// The stays are sent before each frame, so Park(1, 5) sends them in each of 50 frames.
		Wait (seconds, () => {
			foreach (Collider trigger in triggers) {
				bus.SendMessage ("OnTriggerStay", trigger);
			}
		});
	}

	static bool Walking (string passenger) {
		return Script<PathFinding> (passenger).enabled;
	}

	[Fact]
	public void ALevelStartsFrozenBehindItsObjective () {
		GamePlayController controller = Level (3);
		Assert.True (Shown ("Level3"));
		Assert.False (Shown ("Level1"));
		Assert.Equal (300, GameObject.Find ("CityBus").transform.position.x);
		Assert.Equal ("Take 3 passangers and drop them to their house.", Script<Text> ("ObjectiveText").text);
		Assert.True (Shown ("Stop1") && Shown ("Pick1A") && Shown ("Pick1B"));
		Assert.False (Shown ("Stop2") || Shown ("Pick2A") || Shown ("Drop1A"));
		Assert.True (Shown ("ObjectiveDialog"));
		Assert.Equal (0, Time.timeScale);

		controller.playBtnContinueOnCliCk ();
		Assert.False (Shown ("ObjectiveDialog"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ThePauseMenuFreezesResumesRestartsAndHelps () {
		GamePlayController controller = Level (1);
		controller.playBtnContinueOnCliCk ();
		controller.puaseBtnOnClick ();
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		controller.resumeBtnOnClick ();
		Assert.False (Shown ("PausePanel"));
		Assert.Equal (1, Time.timeScale);

		controller.helpBtnOnClick ();
		Assert.True (Shown ("ObjectiveDialog") && Shown ("OK"));
		Assert.False (Shown ("Play"));
		Assert.Equal (0, Time.timeScale);
		controller.OkBtnOnClickToHideHelpDialgue ();
		Assert.False (Shown ("ObjectiveDialog"));
		Assert.Equal (1, Time.timeScale);

		controller.restartBtnOnClick ();
		Wait (0.2f);
		Assert.True (Shown ("ObjectiveDialog") && Shown ("Play"));
		Assert.Equal (0, Time.timeScale);
		// The restart built a new scene, so the controller is looked up again.
		Script<GamePlayController> ("GamePlayController").mainMenuBtnOnClick ();
		PlayerLoop.Step (Frame);
		Assert.Equal ("MainMenuScene", PlayerLoop.Scene);
	}

	[Fact]
	public void ParkingAtEachStopPicksUpAndDropsOffUntilTheLevelIsComplete () {
		Level (1).playBtnContinueOnCliCk ();
		Park (1, 5);
		Image bar = Script<Image> ("ParkingBar");
		// After five seconds of standing, the bar is just over half full; six more seconds
		// complete the pickup.
		Assert.InRange (bar.fillAmount, 0.5f, 0.6f);
		Park (1, 6);
		Assert.True (Walking ("Pick1A") && Walking ("Pick1B"));
		Assert.True (Shown ("Stop1"));
		// Four seconds let the pickup finish before the next stop and its arrow show.
		Wait (4);
		Assert.False (Shown ("Stop1"));
		Assert.True (Shown ("Stop2") && Shown ("Arrow2") && Shown ("Pick2A"));

		Park (2, 3);
		// Leaving the front trigger breaks off the parking: the bar hides and is reset to full.
		GameObject.Find ("CityBus").SendMessage ("OnTriggerExit", Script<Collider> ("Front2"));
		Wait (0.1f);
		Assert.False (bar.gameObject.activeSelf);
		Assert.Equal (1, bar.fillAmount);
		Park (2, 11);
		Assert.True (Walking ("Drop1A") && Walking ("Drop1B"));
		// DoorPoint2 stands at (5, 2, 0) in the scene that Scenes builds.
		Assert.Equal (GameObject.Find ("DoorPoint2").transform.position, GameObject.Find ("Drop1B").transform.position);
		Wait (4);

		Park (3, 11);
		Assert.True (Walking ("Pick2A"));
		Wait (4);
		Park (4, 11);
		Assert.True (Walking ("Drop2A"));
		Wait (4);
		Assert.Equal ("GameOverScene", PlayerLoop.Scene);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		// Debug.Log writes to the console, which GameTest captures in output; the message must
		// appear exactly once.
		Assert.Single (output.ToString ().Split ('\n'), line => line.Trim () == "All objectives done");
	}

	[Fact]
	public void EachCrashTakesAHeartUntilTheLevelFails () {
		Level (1).playBtnContinueOnCliCk ();
		// Hitting a passenger removes that passenger and costs no heart; each wall hit takes the
		// next heart, and the third hit fails the level after a short delay.
		Hit ("Pick1B");
		Assert.False (Shown ("Pick1B"));
		Assert.True (Shown ("Pick1A") && Shown ("Heart1"));
		Hit ("Wall");
		Hit ("Wall");
		Assert.False (Shown ("Heart1") || Shown ("Heart2"));
		Assert.True (Shown ("Heart3"));
		Wait (2);
		Assert.Equal ("GamePlay", PlayerLoop.Scene);

		Hit ("Wall");
		Wait (1.1f);
		Assert.Equal ("GameOverScene", PlayerLoop.Scene);
		Assert.Equal ("GameFail", PlayerPrefs.GetString ("GameOver"));
	}

	[Fact]
	public void TheLevelTimerEndsTheLevelOrHandsOnTheTimeLeft () {
		Level (1).playBtnContinueOnCliCk ();
		// Eleven frames of 0.1 seconds run the one second out.
		Script<TimerPerLevel> ("Timer").time = 1;
		Wait (1.1f);
		Assert.Equal ("GameOverScene", PlayerLoop.Scene);
		Assert.Equal ("Time'sUp", PlayerPrefs.GetString ("GameOver"));
		Assert.True (Shown ("TimesUpDialog"));

		Level (1).playBtnContinueOnCliCk ();
		TimerPerLevel timer = Script<TimerPerLevel> ("Timer");
		// 4 is the closing index of the five-step sequence, so the level counts as done; the time
		// left is expected to be handed on within 0.3 seconds.
		Script<Objectives2> ("Objectives").objectiveDone = 4;
		Wait (3.4f);
		float timeLeft = timer.time;
		Wait (0.2f);
		Assert.Equal ("GameOverScene", PlayerLoop.Scene);
		Assert.InRange (TimerPerLevel.time_remaining, timeLeft - 0.3f, timeLeft);
	}

	[Fact]
	public void TheSliderPausesAndResumesTheElevator () {
		Level (2).playBtnContinueOnCliCk ();
		Slider slider = Script<Slider> ("Slider");
		Transform elevator = GameObject.Find ("Elevator").transform;
		// The tests expect 0.03 to pause the elevator after 0.02 and 0.04 to resume it; going back
		// to 0.03 from 0.04 does not pause it again.
		slider.value = 0.02f;
		Wait (0.1f);
		float height = elevator.position.y;
		slider.value = 0.03f;
		Wait (1);
		Assert.Equal (height, elevator.position.y);

		slider.value = 0.04f;
		Wait (1);
		float moved = elevator.position.y;
		Assert.True (moved > height);
		slider.value = 0.03f;
		Wait (1);
		Assert.True (elevator.position.y > moved);
	}
}
