using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game clean through the example's scene builders and drives it as a player would.
/// </summary>
static class Play
{
	public const float dt = 0.02f;

	public static void Start (int level)
	{
		Engine.Reset ();
		Scenes.Register ();
		Engine.Load (level);
		Engine.Frame (dt);
	}

	public static void Wait (float seconds) { Engine.Run (seconds, dt); }

	public static void Click (string objectName, string method, string arg = null)
	{
		Assert.True (Engine.Send (objectName, method, arg), objectName + " " + method);
		Engine.Frame (dt);
	}

	public static GameObject Find (string name) { return GameObject.Find (name); }
	public static T Get<T> (string name) { return Find (name).GetComponent<T> (); }
	public static string Text (string name) { return Get<Text> (name).text; }

	/// <summary>The menu, then the level of that wave in environment 1, past the first-battle
	/// intro; below a wall health of 500 no archer shows.</summary>
	public static void Battle (int wave = 1, float wallhealth = 500f)
	{
		Start (1);
		PlayerPrefs.SetInt ("insta", 1);
		PlayerPrefs.SetInt ("lockno", wave);
		PlayerPrefs.SetFloat ("wallhealth", wallhealth);
		Click ("mainmenu", "envoirnment1");
		Click ("level" + wave, "playit");
		Wait (5.1f);
		Assert.Equal (2, Application.loadedLevel);
	}

	/// <summary>What the action prints, errors included.</summary>
	public static string Printed (System.Action action)
	{
		var output = new System.IO.StringWriter ();
		System.IO.TextWriter was = System.Console.Out, error = System.Console.Error;
		System.Console.SetOut (output);
		System.Console.SetError (output);
		try {
			action ();
		} finally {
			System.Console.SetOut (was);
			System.Console.SetError (error);
		}
		return output.ToString ();
	}
}
