/*
 * Checks the upgrade panel opened from inside a battle. Open enters wave 1 with a chosen wall
 * health and clicks openme. Tests then call updatemanager handlers with string arguments to pick
 * tabs, walls or items, and read back labels, image colours, active objects and PlayerPrefs.
 * updateit spends 1 cash on whichever item was picked last, and picking the gate tab also picks
 * the wall. Cash is written straight into PlayerPrefs to control how many purchases succeed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests
{
	static bool Shown (string name) { return Play.Find (name); }
	/// <summary>
	/// Reads the tint of the named Image. The selected tab or wall button is expected to be green
	/// and the rest white.
	/// </summary>
	static Color Colour (string name) { return Play.Get<Image> (name).color; }

	static void Open (float wallhealth = 500f)
	{
		// Below a wall health of 500 no archers show, which the last test relies on.
		Play.Battle (1, wallhealth);
		Play.Click ("updatemanager", "openme");
	}

	[Fact]
	public void OpenStopsTimeAndCloseLetsItRun ()
	{
		Open ();
		Assert.True (Shown ("upgradepanel"));
		Assert.Equal (0f, Time.timeScale);
		Play.Click ("updatemanager", "closeme");
		Assert.False (Shown ("upgradepanel"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void TabsSwitchColoursHeadingAndVaultAndTheGateTabReadiesTheWall ()
	{
		Open ();
		Play.Click ("updatemanager", "updater", "gate");
		Assert.Equal ("Gate Power", Play.Text ("tabheading"));
		Assert.Equal (new[] { Color.white, Color.green, Color.white }, new[] { Colour ("playertab"), Colour ("gatetab"), Colour ("armytab") });
		Assert.True (!Shown ("vault1") && Shown ("vault2") && !Shown ("vault3"));
		Assert.Equal ("Current ->500", Play.Text ("wallvalue"));
		Assert.Equal ("Update ->550", Play.Text ("wallupdate"));
		PlayerPrefs.SetInt ("cash", 1);
		Play.Click ("updatemanager", "updateit");
		// After the gate tab, updateit raises the wall health from 500 to 550.
		Assert.Equal (550f, PlayerPrefs.GetFloat ("wallhealth"));
		Play.Click ("updatemanager", "updater", "army");
		Assert.Equal ("Army Skills", Play.Text ("tabheading"));
		Assert.Equal (Color.green, Colour ("armytab"));
		Assert.True (!Shown ("vault2") && Shown ("vault3"));
		Play.Click ("updatemanager", "updater", "player");
		Assert.Equal ("General Skills", Play.Text ("tabheading"));
		Assert.Equal (new[] { Color.green, Color.white, Color.white }, new[] { Colour ("playertab"), Colour ("gatetab"), Colour ("armytab") });
		Assert.True (Shown ("vault1") && !Shown ("vault3"));
	}

	[Fact]
	public void SetWallSavesAndShowsThatWallAloneAndAStartShowsItAgain ()
	{
		Open ();
		Play.Click ("updatemanager", "updater", "gate");
		// The argument is zero-based: 2 selects wall3 and hides the other two.
		Play.Click ("updatemanager", "setwall", "2");
		Assert.Equal (2, PlayerPrefs.GetInt ("wallinuse"));
		Assert.True (!Shown ("wall1") && !Shown ("wall2") && Shown ("wall3"));
		Assert.Equal (new[] { Color.white, Color.white, Color.green }, new[] { Colour ("wall1button"), Colour ("wall2button"), Colour ("wall3button") });
		Play.Click ("wavemanager", "restart");
		// After a restart the saved choice still shows only wall3.
		Engine.Frame (Play.dt);
		Assert.True (!Shown ("wall1") && Shown ("wall3"));
	}

	[Fact]
	public void EachItemShowsItsHeadingWithItsCurrentAndNextValue ()
	{
		Open ();
		// Damage values are shown at 100 times their saved value. For example, a saved playerarrow
		// of 5 shows 500.0, and the next step of 5.1 shows 510.0. The machine time goes down with
		// each step and the wall shows no decimals.
		foreach (var (item, heading, current, next) in new[] {
			("spearmachine", "Machine time", "10.0", "9.9"), ("shriek", "Damage  Multiplier", "500.0", "550.0"),
			("arrow", "Archer Damage", "500.0", "510.0"), ("spear", "Spearmen Damage", "400.0", "410.0"),
			("swordy", "Swordman Damage", "400.0", "410.0"), ("horse", "Horsemen Damage", "500.0", "510.0"),
			("wall", "Wall Defence Booster", "500", "550") }) {
			Play.Click ("updatemanager", "updatevalue", item);
			Assert.Equal (heading, Play.Text ("heading"));
			Assert.Equal ("Current ->" + current, Play.Text ("current"));
			Assert.Equal ("Update ->" + next, Play.Text ("next"));
		}
	}

	[Fact]
	public void UpdateItBuysOneStepForOneCashAndNothingWithoutCash ()
	{
		Open ();
		PlayerPrefs.SetInt ("cash", 7);
		// Seven purchases at 1 cash each take the cash from 7 to 0. The wall row checks the next
		// label, because its current value was already shown by the tab test.
		foreach (var (item, key, value, label, shown) in new[] {
			("shriek", "cooldownshriek", 5.5f, "current", "Current ->550.0"), ("arrow", "playerarrow", 5.1f, "current", "Current ->510.0"),
			("spear", "playerspear", 4.1f, "current", "Current ->410.0"), ("swordy", "playersword", 4.1f, "current", "Current ->410.0"),
			("horse", "playerhorse", 5.1f, "current", "Current ->510.0"), ("spearmachine", "machinetime", 9.9f, "current", "Current ->9.9"),
			("wall", "wallhealth", 550f, "next", "Update ->600") }) {
			int cash = PlayerPrefs.GetInt ("cash");
			Play.Click ("updatemanager", "updatevalue", item);
			Play.Click ("updatemanager", "updateit");
			Assert.Equal (value, PlayerPrefs.GetFloat (key), 3);
			Assert.Equal (cash - 1, PlayerPrefs.GetInt ("cash"));
			Assert.Equal (shown, Play.Text (label));
		}
		// With no cash left, the purchase changes nothing.
		Play.Click ("updatemanager", "updatevalue", "arrow");
		Play.Click ("updatemanager", "updateit");
		Assert.Equal (5.1f, PlayerPrefs.GetFloat ("playerarrow"), 3);
		Assert.Equal (0, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void WallHealthOf500And1000And1500OpensWallsAndShowsArchers ()
	{
		Open (450f);
		Assert.False (Shown ("archer1"));
		PlayerPrefs.SetInt ("cash", 3);
		Play.Click ("updatemanager", "updater", "gate");
		foreach (float health in new[] { 450f, 950f, 1450f }) {
			PlayerPrefs.SetFloat ("wallhealth", health);
			// The integer division picks the tier a 50-point step crosses into. Worked numbers:
			// 450 gives 1, 950 gives 2 and 1450 gives 3.
			int tier = (int)(health + 50f) / 500;
			Assert.True (Shown ("walllock" + tier) && !Shown ("usewall" + tier));
			Play.Click ("updatemanager", "updateit");
			Assert.True (!Shown ("walllock" + tier) && Shown ("usewall" + tier));
			// Each tier adds two archers. For example, tier 2 shows archer3 and archer4 but not
			// archer5.
			Assert.True (Shown ("archer" + (tier * 2 - 1)) && Shown ("archer" + tier * 2));
			Assert.False (Shown ("archer" + (tier * 2 + 1)));
		}
	}
}
