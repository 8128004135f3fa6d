using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from a fresh install, with the scenes as the example builds them; a tap is a
/// call of the script's method, a contact a SendMessage. What the game prints is kept in output.
/// </summary>
public abstract class GameTest {

	protected const float Frame = 0.1f;
	protected readonly StringWriter output = new StringWriter ();

	protected GameTest () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Console.SetOut (output);
		Scenes.Register ();
	}

	protected static void Open (string scene) {
		PlayerLoop.Load (scene);
		PlayerLoop.Step (Frame);
	}

	protected static void Wait (float seconds, Action eachFrame = null) {
		for (int i = 0; i < Math.Round (seconds / Frame); i++) {
			eachFrame?.Invoke ();
			PlayerLoop.Step (Frame);
		}
	}

	protected static T Script<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}
}
