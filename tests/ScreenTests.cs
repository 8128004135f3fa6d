/*
 * Tests drive the main menu, level selection and game-over screens by calling their handlers
 * directly. They then check which objects are shown, which scene is current after a frame step,
 * and the values saved in PlayerPrefs. The helpers write PlayerPrefs before opening a scene, so
 * the screen under test sees those values when it starts. Each helper call reopens its scene,
 * which lets one test chain several screens or results.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest {

	static MainMenuScene Menu () {
		Open ("MainMenuScene");
		return Script<MainMenuScene> ("MainMenuScene");
	}

	/// <summary>
	/// UnlockedLevel is written before opening, so the lock icons are built from it; Selection(0)
	/// is expected to raise it to 1.
	/// </summary>
	static LevelSelectionScene Selection (int unlockedLevel) {
		PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
		Open ("LevelSelectionScene");
		return Script<LevelSelectionScene> ("LevelSelectionScene");
	}

	/// <summary>
	/// The result string, level and unlocked level are seeded together because the game-over screen
	/// picks its dialog and the next unlock from all three.
	/// </summary>
	static GameOver Result (string result, int levelId, int unlockedLevel) {
		PlayerPrefs.SetString ("GameOver", result);
		PlayerPrefs.SetInt ("LevelID", levelId);
		PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
		Open ("GameOverScene");
		return Script<GameOver> ("GameOver");
	}

	/// <summary>
	/// Returns the sprite name of the Image on the named object, which the assertions compare with
	/// resource paths such as "2D/LevelSelection/3_2".
	/// </summary>
	static string Sprite (string name) {
		return Script<Image> (name).sprite.name;
	}

	/// <summary>
	/// Each level button is named by its number, and its first child is active when that level
	/// shows as locked.
	/// </summary>
	static bool Locked (int level) {
		return GameObject.Find (level.ToString ()).transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void PlayHidesTheMenuAndLoadsTheLevelSelection () {
		Menu ().playPressed ();
		Assert.False (Shown ("Logo") || Shown ("Play") || Shown ("MoreApps"));
		Assert.True (Shown ("Loading"));
		// Scene loads show up only after a frame step, so the scene name is read after Step.
		PlayerLoop.Step (Frame);
		Assert.Equal ("LevelSelectionScene", PlayerLoop.Scene);
	}

	[Fact]
	public void EscapeAsksWhetherToExit () {
		MainMenuScene menu = Menu ();
		Assert.False (Shown ("ExitDialog"));
		PlayerLoop.Press (KeyCode.Escape);
		PlayerLoop.Step (Frame);
		Assert.True (Shown ("ExitDialog"));
		Assert.Contains ("ShowAdmobInterstitial", output.ToString ());

		menu.NoButtonOnClick ();
		Assert.False (Shown ("ExitDialog"));
		Assert.False (PlayerLoop.HasQuit);
		menu.YesButtonOnClick ();
		Assert.True (PlayerLoop.HasQuit);
	}

	[Fact]
	public void MoreAppsOpensThePublishersStoreSearch () {
		Menu ().moreAppsPressed ();
		Assert.Contains ("OpenURL " + AGameUtils.MORE_APPS_URL, output.ToString ());
	}

	[Fact]
	public void TheLevelSelectionUnlocksUpToTheHighestAndSelectsIt () {
		Selection (0);
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (Locked (1));
		Assert.True (Locked (2));

		Selection (3);
		Assert.False (Locked (3));
		Assert.True (Locked (4));
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelID"));
		// The highest unlocked level is preselected, and its sprite has the suffix _2; after level
		// 2 is chosen, level 3 drops back to _1.
		Assert.Equal ("2D/LevelSelection/3_2", Sprite ("3"));
	}

	[Fact]
	public void ChoosingALevelLoadsItUnlessItIsLocked () {
		LevelSelectionScene selection = Selection (3);
		// Level 5 is above UnlockedLevel 3, so choosing it opens the lock dialog instead of
		// loading a level.
		selection.SelectLevel (Script<Button> ("5"));
		Assert.True (Shown ("LockDialog"));
		selection.okBtnOnClick ();
		Assert.False (Shown ("LockDialog"));
		selection.OnBack ();
		PlayerLoop.Step (Frame);
		Assert.Equal ("MainMenuScene", PlayerLoop.Scene);

		selection = Selection (3);
		selection.SelectLevel (Script<Button> ("2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelID"));
		Assert.Equal ("2D/LevelSelection/2_2", Sprite ("2"));
		Assert.Equal ("2D/LevelSelection/3_1", Sprite ("3"));
		PlayerLoop.Step (Frame);
		Assert.Equal ("GamePlay", PlayerLoop.Scene);
	}

	[Fact]
	public void TheResultScreenShowsEachResult () {
		Result ("LevelComplete", 4, 4);
		// Winning level 4 with 4 unlocked raises UnlockedLevel to 5, while winning level 2 with 5
		// unlocked leaves it at 5 rather than lowering it.
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (Shown ("LevelCompleteDialog") && Shown ("Next"));

		Result ("LevelComplete", 2, 5);
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));

		Result ("Time'sUp", 1, 1);
		Assert.True (Shown ("TimesUpDialog"));
		Assert.False (Shown ("LevelCompleteDialog"));

		Result ("GameFail", 1, 1);
		Assert.True (Shown ("LevelFailedDialog"));
	}

	[Theory]
	[InlineData ("Crashed")]
	[InlineData ("Violation1")]
	[InlineData ("Violation2")]
	public void ACrashOrViolationShowsTheFailedPanelWithItsTag (string result) {
		Result (result, 1, 1);
		Assert.True (Shown ("LevelFailedDialog") && Shown ("restart2"));
		// The tag sprite path ends with the result string itself, for example
		// "2D/GameOver/Crashed".
		Assert.Equal ("2D/GameOver/" + result, Sprite ("Tag"));
		Assert.False (Shown ("Restart_1") || Shown ("Next"));
	}

	[Fact]
	public void FinishingTheLastLevelKeepsTheLevelSelectionWorking () {
		// Level 15 behaves as the last level: no Next button appears, and UnlockedLevel stays at
		// 15 instead of becoming 16.
		Result ("LevelComplete", 15, 15);
		Assert.True (Shown ("LevelCompleteDialog"));
		Assert.False (Shown ("Next"));
		Assert.Equal (15, PlayerPrefs.GetInt ("UnlockedLevel"));

		Selection (15);
		Assert.Equal (15, PlayerPrefs.GetInt ("LevelID"));
		Assert.Equal ("2D/LevelSelection/15_2", Sprite ("15"));
	}

	[Fact]
	public void TheResultButtonsLeadOn () {
		Result ("GameFail", 2, 2).OnMainMenueBtnClick ();
		PlayerLoop.Step (Frame);
		Assert.Equal ("MainMenuScene", PlayerLoop.Scene);

		Result ("GameFail", 2, 2).OnRestartBtnClick ();
		PlayerLoop.Step (Frame);
		Assert.Equal ("GamePlay", PlayerLoop.Scene);
		// Restart keeps LevelID at 2, whereas Next below advances it to 3.
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelID"));

		Result ("LevelComplete", 2, 2).OnNextBtnClick ();
		Assert.True (Shown ("Loading"));
		PlayerLoop.Step (Frame);
		Assert.Equal ("GamePlay", PlayerLoop.Scene);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelID"));
	}

	[Fact]
	public void RateUsShowsOnAWinUntilReviewed () {
		// Feedback and Cross hide the dialog only for that visit, since the next win shows it
		// again, while Review stops it on later wins.
		GameOver over = Result ("LevelComplete", 1, 1);
		Assert.True (Shown ("RateUsDialog"));
		over.OnFeedback ();
		Assert.False (Shown ("RateUsDialog"));
		over = Result ("LevelComplete", 1, 2);
		Assert.True (Shown ("RateUsDialog"));
		over.OnCross ();
		Assert.False (Shown ("RateUsDialog"));

		over = Result ("LevelComplete", 1, 2);
		Assert.True (Shown ("RateUsDialog"));
		over.OnReview ();
		Assert.False (Shown ("RateUsDialog"));
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=" + AGameUtils.PACKAGE_NAME, output.ToString ());
		Result ("LevelComplete", 1, 2);
		Assert.False (Shown ("RateUsDialog"));
		Result ("LevelComplete", 1, 2);
		Assert.False (Shown ("RateUsDialog"));
	}
}
