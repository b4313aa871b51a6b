/*
 * Drives the splash and main-menu scenes through the Play helpers. Each test starts a fresh game
 * with Play.Start, calls handlers by object and method name, and checks which objects are active,
 * UI text, sprites, PlayerPrefs and printed output. Tests reload scenes with Engine.Load followed
 * by a wait or a frame, to see what a later start keeps or rewrites. A battle load shows up as
 * Application.loadedLevel becoming 2. Shown only counts objects GameObject.Find returns, so an
 * inactive panel reads as not shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// GameObject.Find returns only active objects, and UnityEngine.Object converts to false when
	/// null, so hidden panels give false.
	/// </summary>
	static bool Shown (string name) { return Play.Find (name); }

	/// <summary>The panel shows, then the battle loads five seconds on, after a Unity Ads turn.</summary>
	static void LoadsTheBattleAfterTheAd (string panel)
	{
		Assert.True (Shown (panel));
		// At 4.9 seconds the menu is still loaded. The 0.1 seconds that cross the five-second mark
		// both print the ad message and load the battle.
		Play.Wait (4.9f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Contains ("ad: Unity Ads video", Play.Printed (() => Play.Wait (0.1f)));
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void SplashLoadsTheMenuAfterThreeAndAHalfSeconds ()
	{
		Play.Start (0);
		// The splash stays up until between 3.4 and 3.6 seconds.
		Play.Wait (3.4f);
		Assert.Equal (0, Application.loadedLevel);
		Play.Wait (0.2f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Shown ("mainmenu"));
	}

	[Fact]
	public void FirstRunWritesDefaultsAndALaterStartKeepsTheSavedValues ()
	{
		Play.Start (1);
		// A first start writes defaults: 1 cash, environment 2 at wave 1, a wall health of 500, a
		// cooldownshriek of 5, only talwar0 owned, and control 2.
		Assert.Equal ("1$", Play.Text ("cash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("lockno1"));
		Assert.Equal (500f, PlayerPrefs.GetFloat ("wallhealth"));
		Assert.Equal (5f, PlayerPrefs.GetFloat ("cooldownshriek"));
		Assert.Equal (new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt ("talwar0"), PlayerPrefs.GetInt ("talwar1"), PlayerPrefs.GetInt ("talwar7") });
		Assert.Equal (2, PlayerPrefs.GetInt ("control"));
		PlayerPrefs.SetInt ("cash", 7);
		PlayerPrefs.SetInt ("waveno", 4);
		Assert.Equal (5f, PlayerPrefs.GetFloat ("playerarrow"));
		PlayerPrefs.SetFloat ("playerarrow", 5.1f);
		// Reloading the menu must keep the edited values, so defaults are written only when
		// nothing is saved yet.
		Engine.Load (1);
		Play.Wait (0.1f);
		Assert.Equal ("7$", Play.Text ("cash"));
		Assert.Equal (4, PlayerPrefs.GetInt ("waveno"));
		Assert.Equal (5.1f, PlayerPrefs.GetFloat ("playerarrow"));
	}

	[Fact]
	public void MusicAndButtonSoundSwapTheirButtonsAndAStartRestoresThem ()
	{
		Play.Start (1);
		// The string argument true opens the settings panel that holds the music buttons.
		Play.Click ("mainmenu", "opensetting", "true");
		Play.Click ("music", "musicoff");
		Play.Click ("music", "soundoff");
		Assert.Equal (0f, Play.Get<AudioSource> ("soundmusic").volume);
		// Turning music and sound off mutes the music source and swaps each off button for its on
		// button.
		Assert.True (Shown ("musiconbutton") && !Shown ("musicoffbutton") && Shown ("soundonbutton") && !Shown ("soundoffbutton"));
		// After a reload the swapped buttons and the sound preference of 0 come back from
		// PlayerPrefs.
		Engine.Load (1);
		Play.Wait (0.1f);
		Play.Click ("mainmenu", "opensetting", "true");
		Assert.True (Shown ("musiconbutton") && Shown ("soundonbutton"));
		Assert.Equal (0, PlayerPrefs.GetInt ("buttonsound"));
		Play.Click ("music", "musicon");
		Play.Click ("music", "soundon");
		// Turning music back on restores full volume and saves musics as 1.
		Assert.Equal (1f, Play.Get<AudioSource> ("soundmusic").volume);
		Assert.Equal (1, PlayerPrefs.GetInt ("musics"));
		Assert.True (Shown ("musicoffbutton") && Shown ("soundoffbutton"));
	}

	[Fact]
	public void OneMusicObjectSurvivesGoingToTheBattleAndBack ()
	{
		Play.Start (1);
		GameObject music = Play.Find ("soundmusic");
		Engine.Load (2);
		Play.Wait (0.1f);
		// The same music object survives loading the battle.
		Assert.Same (music, Play.Find ("soundmusic"));
		Engine.Load (1);
		Play.Wait (0.1f);
		// Returning to the menu does not add a second sound component, so the scene's copy must
		// not duplicate the surviving one.
		Assert.Single (Object.FindObjectsOfType (typeof(sound)));
		Assert.Same (music, Play.Find ("soundmusic"));
	}

	[Fact]
	public void SettingsAndControlsSaveTheChoiceAndClose ()
	{
		Play.Start (1);
		Play.Click ("mainmenu", "opensetting", "true");
		Assert.True (Shown ("setting"));
		Play.Click ("mainmenu", "opensetting", "false");
		Assert.False (Shown ("setting"));
		// Each pick closes the control panel and saves its number: buttonc gives 1, while steerc
		// and cross both give 2. Repeating buttonc after steerc shows the choice can switch back.
		foreach (var (button, control) in new[] { ("buttonc", 1), ("steerc", 2), ("buttonc", 1), ("cross", 2) }) {
			Play.Click ("mainmenu", "control");
			Assert.True (Shown ("controlpanel"));
			Play.Click ("mainmenu", button);
			Assert.False (Shown ("controlpanel"));
			Assert.Equal (control, PlayerPrefs.GetInt ("control"));
		}
	}

	[Fact]
	public void MoreRateShareAndQuit ()
	{
		Play.Start (1);
		Play.Click ("mainmenu", "openmore");
		Assert.True (Shown ("morepanel"));
		// The URL argument is passed through to Application.OpenURL, whose call is seen here as
		// printed text.
		Assert.Contains ("OpenURL: https://example.org/more", Play.Printed (() => Play.Click ("mainmenu", "more", "https://example.org/more")));
		Play.Click ("mainmenu", "closemore");
		Assert.False (Shown ("morepanel"));
		Play.Click ("mainmenu", "rate", "link");
		Assert.True (Shown ("rating"));
		// Sharing runs a native share chooser call, captured here as printed text along with the
		// game title.
		string shared = Play.Printed (() => Play.Click ("mainmenu", "sharegame"));
		Assert.Contains ("Battle of Lords", shared);
		Assert.Contains ("startActivity(android.content.Intent.createChooser)", shared);
		// Opening the quit panel prints an ad message and hides the main panel.
		Assert.Contains ("ad: Unity Ads video", Play.Printed (() => Play.Click ("mainmenu", "quitopen")));
		Assert.True (!Shown ("main") && Shown ("quitpanel"));
		Play.Click ("mainmenu", "quitclose");
		Assert.True (Shown ("main") && !Shown ("quitpanel"));
		Play.Click ("mainmenu", "appquit");
		// appquit requests an application quit, which the engine records in its quit flag.
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ResumeAndResetLoadTheBattleAfterTheSpinnerAndTheAdTurn ()
	{
		Play.Start (1);
		Play.Click ("mainmenu", "play");
		Assert.True (Shown ("decision"));
		Play.Click ("mainmenu", "backfromdecion");
		Assert.False (Shown ("decision"));
		Play.Click ("mainmenu", "openresume");
		Assert.True (Shown ("resumepanel") && !Shown ("decision"));
		// Before any wave is saved, the continue object does not accept resume.
		Assert.False (Engine.Send ("continue", "resume"));
		Play.Click ("mainmenu", "closeresume");
		Assert.True (Shown ("decision") && !Shown ("resumepanel"));
		// With a saved wave of 3 and a reloaded menu, resume loads the battle and keeps that wave.
		PlayerPrefs.SetInt ("waveno", 3);
		Engine.Load (1);
		Engine.Frame (Play.dt);
		Play.Click ("mainmenu", "play");
		Play.Click ("mainmenu", "openresume");
		Play.Click ("continue", "resume");
		LoadsTheBattleAfterTheAd ("spinner");
		Assert.Equal (3, PlayerPrefs.GetInt ("waveno"));
		Engine.Load (1);
		// reset sets waveno back to 1, shows a different ad message, and loads the battle within 5
		// seconds.
		Play.Click ("mainmenu", "reset");
		Assert.Contains ("ad: Google interstitial", Play.Printed (() => Play.Wait (5f)));
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("waveno"));
	}

	[Fact]
	public void EnvironmentsShowTheirOwnUnlockedLevelsAndALevelButtonLoadsItsWave ()
	{
		Play.Start (1);
		PlayerPrefs.SetInt ("lockno", 3);
		Play.Click ("mainmenu", "envoirnment1");
		Assert.Equal (1, PlayerPrefs.GetInt ("envo"));
		// With lockno 3, level3 shows its own sprite while level4 shows the lock and refuses
		// playit.
		Assert.Equal ("level3", Play.Get<Image> ("level3").sprite.name);
		Assert.Equal ("lock", Play.Get<Image> ("level4").sprite.name);
		Assert.False (Engine.Send ("level4", "playit"));
		Play.Click ("mainmenu", "openlevel", "false");
		Assert.True (!Shown ("levelselect") && Shown ("decision"));
		// Environment 2 reads lockno1, so there level4 is usable and level5 is locked.
		PlayerPrefs.SetInt ("lockno1", 4);
		Play.Click ("mainmenu", "envoirnment2");
		Assert.Equal (2, PlayerPrefs.GetInt ("envo"));
		Assert.True (Play.Get<Button> ("level4").enabled && !Play.Get<Button> ("level5").enabled);
		Assert.Equal ("lock", Play.Get<Image> ("level5").sprite.name);
		Play.Click ("mainmenu", "envoirnment1");
		Assert.Equal ("level2", Play.Get<Image> ("level2").sprite.name);
		Play.Click ("level2", "playit");
		// The level button writes its wave number before the loading panel starts.
		Assert.Equal (2, PlayerPrefs.GetInt ("waveno"));
		LoadsTheBattleAfterTheAd ("loading");
		// After this load, admob is saved as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("admob"));
		// With levelme set, a reloaded menu opens straight onto the level select. The next level
		// load prints the other ad message.
		PlayerPrefs.SetInt ("levelme", 1);
		Engine.Load (1);
		Engine.Frame (Play.dt);
		Assert.True (Shown ("levelselect") && Shown ("back"));
		Assert.Contains ("ad: Google interstitial", Play.Printed (() => { Play.Click ("level1", "playit"); Play.Wait (5f); }));
	}

	[Fact]
	public void GladiatorSelectionWrapsThroughOpponentsAndSellsLockedFighters ()
	{
		Play.Start (1);
		Play.Click ("mainmenu", "opengladiator");
		Assert.Equal ("Select oponnent", Play.Text ("target"));
		Assert.Equal ("strength: 40pound", Play.Text ("strength"));
		// Going back from the first opponent wraps to fighter7.
		Play.Click ("mainmenu", "preopo");
		Assert.Equal ("fighter7", Play.Get<Image> ("fighter").sprite.name);
		Play.Click ("mainmenu", "nextopo");
		Play.Click ("mainmenu", "nextopo");
		// Three steps forward from fighter7 wrap through the list to a fighter with strength 50.
		Play.Click ("mainmenu", "nextopo");
		Assert.Equal ("strength: 50pound", Play.Text ("strength"));
		Play.Click ("mainmenu", "nexttoplayer");
		// Confirming the opponent saves index 2 and switches to choosing the player.
		Assert.Equal (2, PlayerPrefs.GetInt ("opome"));
		Assert.Equal ("Select Player", Play.Text ("target"));
		Assert.Equal ("strength: 50pound", Play.Text ("strength"));
		Assert.True (Shown ("playbutton") && !Shown ("fighterlock"));
		Play.Click ("mainmenu", "nextopo");
		Assert.Equal ("strength: 55pound", Play.Text ("strength"));
		Play.Click ("mainmenu", "nextopo");
		// Two steps on is a locked fighter priced at 2 that cannot be played.
		Assert.Equal ("Purchase 2 $", Play.Text ("price"));
		Assert.True (!Shown ("playbutton") && Shown ("fighterlock"));
		// With only 1 cash this purchase fails, leaving talwar2 at 0 and the cash at 1.
		Play.Click ("mainmenu", "purchase");
		Assert.Equal (0, PlayerPrefs.GetInt ("talwar2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("cash"));
		Play.Click ("mainmenu", "preopo");
		Assert.Equal ("strength: 55pound", Play.Text ("strength"));
		// The strength-55 fighter costs 1. Buying it writes talwar1 as 1, spends the last cash,
		// and unlocks play.
		Play.Click ("mainmenu", "purchase");
		Assert.Equal (1, PlayerPrefs.GetInt ("talwar1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("cash"));
		Assert.True (Shown ("playbutton") && !Shown ("fighterlock"));
		// Choosing the player saves playgladiator as 1 and shows the spinner. The battle loads 5
		// seconds later.
		Play.Click ("mainmenu", "setplayer");
		Assert.Equal (1, PlayerPrefs.GetInt ("playgladiator"));
		Assert.True (Shown ("spinner"));
		Play.Wait (5f);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void GladiatorPanelsClose ()
	{
		Play.Start (1);
		Play.Click ("mainmenu", "opengladiator");
		// Both back handlers close the gladiator panel.
		Play.Click ("mainmenu", "glback");
		Assert.False (Shown ("gladiator"));
		Play.Click ("mainmenu", "opengladiator");
		Play.Click ("mainmenu", "backgladiator");
		Assert.False (Shown ("gladiator"));
	}

	[Fact]
	public void SlideShowShowsTwoImagesAtATimeEveryThreeSeconds ()
	{
		Play.Start (1);
		Assert.True (Shown ("slide1") && Shown ("slide2") && !Shown ("slide3"));
		Play.Wait (3.1f);
		// Each 3 seconds the next pair of slides replaces the current pair.
		Assert.True (!Shown ("slide2") && Shown ("slide3") && Shown ("slide4"));
		Play.Wait (15f);
		// Worked number: at 18.1 seconds six changes have passed, so pair 7, slides 13 and 14, is
		// showing.
		Assert.True (Shown ("slide13") && Shown ("slide14") && !Shown ("slide1"));
		Play.Wait (3f);
		// The next change wraps from the last pair back to slides 1 and 2.
		Assert.True (Shown ("slide1") && !Shown ("slide14"));
	}
}
