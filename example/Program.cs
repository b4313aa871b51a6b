/*
 * Drives the game from standard input through Engine. It registers the scene builders, loads saved
 * prefs from playerprefs.txt, loads scene 0 and runs one frame so that Awake, Start and the first
 * Update have run before any command is read. Each input line then either prints the scene,
 * advances time by whole frames, or is sent to a named object as a click and followed by one
 * frame. The loop ends at end of input, on "quit", or once a script has set Engine.quit, and the
 * prefs are then written back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the splash scene, runs frames and takes typed commands, one a line:
/// "OBJECT METHOD [ARG]" clicks, "wait SECONDS", "show", "quit".
/// </summary>
public static class Program
{
	/// <summary>
	/// Seconds per frame. "wait 1.5" runs Math.Round(1.5 / 0.02) = 75 frames.
	/// </summary>
	const float dt = 0.02f;

	public static void Main ()
	{
		Scenes.Register ();
		Engine.UsePrefsFile ("playerprefs.txt");
		Engine.Load (0);
		Engine.Frame (dt);
		string line;
		// Engine.quit is checked before each read, so a click that calls Application.Quit ends the
		// run before the next line is read.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// The line splits into at most three words, so the argument keeps its spaces. For
			// example, "a b c d" gives "a", "b" and "c d".
			string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			if (words [0] == "quit")
				break;
			// A line such as "wait x" fails the parse and falls through to Send("wait", "x"),
			// which prints "nothing answers" unless an object named "wait" answers. After a click,
			// one frame runs, so a level asked for by Application.LoadLevel is loaded before the
			// next command.
			if (words [0] == "show")
				Show ();
			else if (words [0] == "wait" && words.Length == 2 && float.TryParse (words [1], out float seconds))
				Engine.Run (seconds, dt);
			else if (words.Length >= 2 && Engine.Send (words [0], words [1], words.Length > 2 ? words [2] : null))
				Engine.Frame (dt);
			else
				Console.WriteLine ("nothing answers: " + line);
		}
		// This writes to playerprefs.txt because UsePrefsFile set Engine.PrefsFile.
		PlayerPrefs.Save ();
	}

	// Each active object of the scene with what a player would see of it.
	static void Show ()
	{
		Console.WriteLine ("-- scene " + Application.loadedLevel + ", time " + Time.time.ToString ("0.0") + (Time.timeScale == 0f ? " (stopped)" : ""));
		// Only objects active in the hierarchy are listed, so prefabs and hidden panels do not
		// appear.
		foreach (GameObject g in GameObject.FindObjectsOfType (typeof(Transform)).Select (t => ((Transform)t).gameObject)) {
			string seen = g.name;
			if (g.GetComponent<Text> ())
				seen += " \"" + g.GetComponent<Text> ().text + "\"";
			if (g.GetComponent<Button> ())
				seen += g.GetComponent<Button> ().interactable && g.GetComponent<Button> ().enabled ? " [can press]" : " [disabled]";
			if (g.GetComponent<Image> ()) {
				Image image = g.GetComponent<Image> ();
				// A sprite name takes precedence. Without a sprite, the fill is shown only below
				// 1, so a fill of 0.25 prints " fill 0.25".
				seen += image.sprite ? " sprite " + image.sprite.name : image.fillAmount < 1f ? " fill " + image.fillAmount.ToString ("0.00") : "";
				// Color.ToString gives "white" only for exact white, so only tinted images print
				// their colour.
				seen += image.color.ToString () != "white" ? " " + image.color : "";
			}
			if (g.GetComponent<AudioSource> () && g.GetComponent<AudioSource> ().volume == 0f)
				seen += " volume 0";
			if (g.GetComponent<moveto> ())
				seen += " health " + g.GetComponent<moveto> ().health.ToString ("0");
			if (g.GetComponent<gatehealth> ())
				seen += " health " + g.GetComponent<gatehealth> ().health.ToString ("0");
			if (g.transform.position.magnitude > 0f)
				seen += " at " + g.transform.position;
			Vector3 facing = g.transform.forward;
			// Atan2(x, z) gives the heading in degrees. A facing of (1, 0, 0) prints 90, and (0,
			// 0, -1) prints 180. Facing +z prints nothing.
			if (Math.Abs (facing.x) > 0.01f || facing.z < 0f)
				seen += " facing " + Math.Round (Math.Atan2 (facing.x, facing.z) * 180 / Math.PI);
			Console.WriteLine (seen);
		}
	}
}
