/*
 * Drives the game from standard input. It registers the scene builders, loads the main menu and
 * runs one 0.1-second frame, so the menu scripts have started before the first command. Each
 * non-empty line is split on spaces and handed to Run; a failing command prints "error:" with the
 * innermost exception's message, and the loop reads on. Reading stops at end of input or once the
 * game has quit. Triggers entered with "enter" are kept in touching, so that each frame of a later
 * "wait" sends OnTriggerStay for them until "exit" removes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: loads the main menu, runs the frames and hands on the taps, keys and
/// contacts typed on standard input, one command a line.
/// </summary>
public static class Program {

	const float Frame = 0.1f;
	/// <summary>
	/// Not cleared on a scene load; entries whose objects were destroyed fail activeInHierarchy, so
	/// Wait skips them.
	/// </summary>
	static readonly List<Collider> touching = new List<Collider> ();

	public static void Main () {
		Scenes.Register ();
		PlayerLoop.Load ("MainMenuScene");
		PlayerLoop.Step (Frame);
		string line;
		while (!PlayerLoop.HasQuit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length > 0) {
					Run (words);
				}
			} catch (Exception e) {
				// GetBaseException unwraps the TargetInvocationException that reflection puts
				// around a fault in a clicked method; a missing word shows as an
				// index-out-of-range message.
				Console.WriteLine ("error: " + e.GetBaseException ().Message);
			}
		}
	}

	static void Run (string[] words) {
		// Looked up afresh for each command because a scene load replaces the coach; it is null
		// where no active object is tagged Player, and then enter, exit and hit end in an error
		// line.
		GameObject bus = GameObject.FindGameObjectWithTag ("Player");
		switch (words [0]) {
		case "click":
			Click (words [1], words.Skip (2).FirstOrDefault ());
			break;
		case "key":
			// Press only records the key, and Step forgets it at the end of the frame, so one
			// frame is run for Update to see it.
			PlayerLoop.Press (Enum.Parse<KeyCode> (words [1]));
			Wait (Frame);
			break;
		case "slide":
			Found ("Slider").GetComponent<Slider> ().value = Number (words [1]);
			break;
		case "enter":
			Collider trigger = Found (words [1]).GetComponent<Collider> ();
			touching.Add (trigger);
			bus.SendMessage ("OnTriggerEnter", trigger);
			break;
		case "exit":
			// Throws when no entered trigger has that name; if the same trigger was entered twice,
			// one exit removes one entry.
			Collider left = touching.First (c => c.name == words [1]);
			touching.Remove (left);
			bus.SendMessage ("OnTriggerExit", left);
			break;
		case "hit":
			bus.SendMessage ("OnCollisionEnter", new Collision (Found (words [1])));
			break;
		case "wait":
			Wait (Number (words [1]));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("commands: click METHOD [NAME], key Escape, slide VALUE, enter NAME, exit NAME, hit NAME, wait SECONDS, show");
			break;
		}
	}

	static float Number (string word) {
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static GameObject Found (string name) {
		return GameObject.Find (name) ?? throw new InvalidOperationException ("no active object " + name);
	}

	// Taps the button wired to a public method of an active script; NAME names the Button handed on.
	static void Click (string method, string name) {
		// Takes the first MonoBehaviour of each active object and keeps the first enabled one with
		// a public method of that name; a method taking a Button must be clicked with NAME, and a
		// method with no parameters without it, or the invoke fails.
		MonoBehaviour script = PlayerLoop.Objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<MonoBehaviour> ())
			.FirstOrDefault (s => s != null && s.enabled && s.GetType ().GetMethod (method) != null)
			?? throw new InvalidOperationException ("no button wired to " + method);
		script.GetType ().GetMethod (method).Invoke (script, name == null ? null : new object[] { Found (name).GetComponent<Button> () });
	}

	// Lets time pass in frames; the coach stays in each trigger it entered while that one is active.
	static void Wait (float seconds) {
		// The frame count is seconds over 0.1, rounded, so "wait 1.1" runs 11 frames; the loop
		// stops early once the game quits.
		for (int i = 0; i < Math.Round (seconds / Frame) && !PlayerLoop.HasQuit; i++) {
			foreach (Collider trigger in touching.Where (c => c.gameObject.activeInHierarchy).ToList ()) {
				GameObject.FindGameObjectWithTag ("Player").SendMessage ("OnTriggerStay", trigger);
			}
			PlayerLoop.Step (Frame);
		}
	}

	static void Show () {
		Console.WriteLine ("scene " + PlayerLoop.Scene + ", timeScale " + Time.timeScale);
		foreach (GameObject shown in PlayerLoop.Objects.Where (o => o.activeInHierarchy)) {
			string line = "  " + shown.name + " [" + shown.tag + "]";
			Text text = shown.GetComponent<Text> ();
			Image image = shown.GetComponent<Image> ();
			if (text != null) {
				line += " text \"" + text.text + "\"";
			}
			if (image != null) {
				line += (image.sprite != null ? " sprite " + image.sprite.name : "") + " fill " + image.fillAmount;
			}
			if (!shown.transform.position.Equals (default (Vector3))) {
				line += " at " + shown.transform.position;
			}
			if (shown.GetComponent<PathFinding> ()?.enabled == true) {
				line += " walking";
			}
			Console.WriteLine (line);
		}
	}
}
