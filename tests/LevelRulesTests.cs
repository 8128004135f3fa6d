/*
 * Tests Objectives2 and TimerPerLevel on their own, on objects made in an empty scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The rules of the level's own objects, in an empty scene.
public class LevelRulesTests : GameTest {

	public LevelRulesTests () {
		// Replaces the build order set by GameTest with one scene whose builder makes nothing.
		PlayerLoop.SetBuildOrder (("Level", () => { }));
		PlayerLoop.Load ("Level");
	}

	[Fact]
	public void ObjectivesAreDoneAtTheClosingStepAndShowOnlyTheCurrentArrow () {
		Objectives2 objectives = new GameObject ("Objectives").AddComponent<Objectives2> ();
		objectives.objectiveSeq = new[] { "Pick", "Drop", "Done" };
		objectives.arrowDirection = new[] { new GameObject ("Arrow1"), new GameObject ("Arrow2") };
		// With three steps the closing index is 2, so at index 1 the level is not done and only
		// the second arrow shows.
		objectives.objectiveDone = objectives.arrowDirectionDone = 1;
		PlayerLoop.Step (0.1f);
		Assert.False (objectives.isAllObjectivesDone);
		Assert.Equal (new[] { false, true }, objectives.arrowDirection.Select (a => a.activeSelf));

		objectives.objectiveDone = 2;
		PlayerLoop.Step (0.1f);
		Assert.True (objectives.isAllObjectivesDone);
	}

	[Fact]
	public void TheTimerCountsOnlyScaledTime () {
		TimerPerLevel timer = new GameObject ("Timer").AddComponent<TimerPerLevel> ();
		timer.time = 1;
		// A time scale of 0 makes deltaTime 0, so the timer keeps its full second.
		Time.timeScale = 0;
		PlayerLoop.Step (0.5f);
		Assert.Equal (1, timer.time);

		Time.timeScale = 1;
		PlayerLoop.Step (0.5f);
		Assert.Equal (0.5f, timer.time);
	}
}
