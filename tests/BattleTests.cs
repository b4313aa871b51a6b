/*
 * Drives the battle scene through the Play helpers and asserts on scene objects, component fields,
 * UI text, PlayerPrefs and captured console output. Most tests enter wave 1 with Play.Battle at a
 * wall health of 400, below the 500 that Play.Battle's summary ties to archers. They then remove
 * the wave's enemies with ClearEnemies and place their own with Spawn, so positions and healths
 * are known. Time moves only through Play.Wait and Engine.Frame in fixed 0.02 second steps. Waits
 * such as 1.1 or 5.1 seconds are chosen to land just past a game timer, and PlayerPrefs written
 * before a click or spawn are what the new unit reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Looks the spawner up on every access. Play.Get dereferences the result of GameObject.Find,
	/// so this throws if no active enemyspawner exists in the loaded scene.
	/// </summary>
	static instantiate Enemy { get { return Play.Get<instantiate> ("enemyspawner"); } }
	/// <summary>
	/// Only active objects carrying the Enemy tag are returned. Tests compare the result by name or
	/// count it, so any leftover enemy changes the outcome.
	/// </summary>
	static GameObject[] Enemies () { return GameObject.FindGameObjectsWithTag ("Enemy"); }

	static GameObject Spawn (GameObject prefab, float x, float z, bool standing = false)
	{
		GameObject g = (GameObject)Object.Instantiate (prefab, new Vector3 (x, 0f, z), Quaternion.identity);
		// A speed of zero keeps the enemy in place while it can still be targeted and still fight.
		// This needs a NavMeshAgent on the prefab, or the assignment throws.
		if (standing)
			g.GetComponent<NavMeshAgent> ().speed = 0f;
		return g;
	}

	static void ClearEnemies ()
	{
		foreach (GameObject e in Enemies ())
			Object.Destroy (e);
		// Object.Destroy takes effect at the end of a frame, so one frame is stepped before
		// callers search for enemies again.
		Engine.Frame (Play.dt);
	}

	static string KillAll ()
	{
		foreach (GameObject e in Enemies ())
			e.GetComponent<moveto> ().health = 0f;
		// Zero health alone does not remove a unit. The 1.1 second wait lets the game react, as
		// the kill test shows with the death animation and sound after the same wait.
		return Play.Printed (() => Play.Wait (1.1f));
	}

	[Fact]
	public void WaveOneIsLostWithNothingRecruitedAndWonByRecruiting ()
	{
		// Default arguments give wave 1 and a wall health of 500. With no units recruited, 40
		// seconds are enough for the wave to take the gate.
		Play.Battle ();
		Play.Wait (40f);
		Assert.True (Play.Find ("lost") && !Play.Find ("won"));
		// Play.Battle resets and reloads everything, so the second half starts from the same
		// state. The two recruits cost 200 diamonds each, as the recruiting test traces: 500 to
		// 300 to 100.
		Play.Battle ();
		Play.Click ("spawner", "swordman");
		Play.Click ("spawner", "instansiatespear");
		Play.Wait (25f);
		Assert.True (Play.Find ("won") && !Play.Find ("lost"));
	}

	[Fact]
	public void BattleShowsItsEnvironmentWaveAndDiamondsAndTheFirstHoldsTimeForTheIntro ()
	{
		// Play.Start is used instead of Play.Battle, so the insta preference is never written and
		// the intro panel appears. Environment 2 is chosen to check that only its scenery shows.
		Play.Start (1);
		Play.Click ("mainmenu", "envoirnment2");
		Play.Click ("level1", "playit");
		Play.Wait (5.1f);
		Assert.True (Play.Find ("intro") && Play.Find ("environment2") && !Play.Find ("environment1"));
		Assert.Equal ("wave 1 /1", Play.Text ("wave"));
		Play.Wait (4f);
		// The diamonds read 500 nine seconds in, because the open intro holds time.
		Assert.Equal ("500", Play.Text ("diamonds"));
		Play.Click ("wavemanager", "okgame");
		Assert.False (Play.Find ("intro"));
		Play.Wait (4.1f);
		// After okgame closes the intro, 4.1 seconds of running time add 2 diamonds.
		Assert.Equal ("502", Play.Text ("diamonds"));
	}

	[Fact]
	public void EnemiesComeTwoAWaveEveryFifteenSecondsForTheSavedWaves ()
	{
		Play.Battle (3, 400f);
		// Three saved waves of two enemies each give 6 kills to win.
		Assert.Equal (6f, wavemanager.tokill);
		string[][] waves = { new[] { "enemyarcher(Clone)", "enemyspear(Clone)" }, new[] { "enemyarcher(Clone)", "enemyhorse(Clone)" }, new[] { "enemyhorse(Clone)", "enemyspear(Clone)" } };
		for (int wave = 0; wave < 3; wave++) {
			// Names are sorted so that spawn order does not matter.
			Assert.Equal (waves [wave], Enemies ().Select (e => e.name).OrderBy (n => n));
			Assert.Equal ("wave " + (wave + 1) + " /3", Play.Text ("wave"));
			ClearEnemies ();
			// Each wave appears 15 seconds after the previous one. Clearing first ensures only the
			// new wave is counted.
			Play.Wait (15f);
		}
		// No fourth wave follows the third.
		Assert.Empty (Enemies ());
	}

	[Fact]
	public void RecruitingSpendsDiamondsAndNothingSpawnsShortOfThePrice ()
	{
		Play.Battle (1, 400f);
		Play.Click ("spawner", "instansiatespear");
		Assert.True (Play.Find ("spearman(Clone)"));
		// The spear recruit costs 200. The horse button is still enabled at 300, so the horseman
		// costs no more than that.
		Assert.Equal ("300", Play.Text ("diamonds"));
		Assert.True (Play.Get<Button> ("horsebutton").interactable);
		Play.Click ("spawner", "swordman");
		Assert.True (Play.Find ("swordman(Clone)"));
		Assert.Equal ("100", Play.Text ("diamonds"));
		// At 100 diamonds all three buttons are disabled, so each recruit costs more than 100.
		Assert.False (Play.Get<Button> ("horsebutton").interactable || Play.Get<Button> ("swordbutton").interactable || Play.Get<Button> ("spearbutton").interactable);
		// The handler still accepts the call, because Click asserts on Send, but nothing spawns
		// and no diamonds are spent.
		Play.Click ("spawner", "instansiatehorse");
		Assert.Null (Play.Find ("horseman(Clone)"));
		Assert.Equal ("100", Play.Text ("diamonds"));
	}

	[Fact]
	public void UnitsChooseTheNearestFoeOrTheGateAndFriendlyHitsAreMultiplied ()
	{
		Play.Battle (1, 400f);
		ClearEnemies ();
		// Both values are written before the horseman spawns, because the unit reads them when it
		// is created.
		PlayerPrefs.SetFloat ("cooldownshriek", 2f);
		PlayerPrefs.SetFloat ("playerhorse", 5.5f);
		GameObject far = Spawn (Enemy.spear, 0f, 7f, true), near = Spawn (Enemy.spear, 0f, 4.5f, true), aside = Spawn (Enemy.spear, 12f, 0f, true);
		Engine.Frame (Play.dt);
		Play.Click ("spawner", "instansiatehorse");
		moveto horseman = Play.Get<moveto> ("horseman(Clone)");
		Assert.Equal (5.5f, horseman.attackpower);
		Assert.Same (near.transform, horseman.movetome);
		// Worked number: one hit of attack power 5.5 multiplied by the cooldownshriek value of 2
		// takes 11 from 60, leaving 49. The far enemy is untouched, so only the nearest foe was
		// hit.
		Assert.Equal (60f - 5.5f * 2f, near.GetComponent<moveto> ().health);
		Assert.Equal (60f, far.GetComponent<moveto> ().health);
		Play.Wait (1f);
		// A second later the far enemy has locked onto the horseman, and the enemy off to the side
		// at x 12 heads for the gate instead.
		Assert.Same (horseman.transform, far.GetComponent<moveto> ().movetome);
		Assert.Same (Play.Find ("gate").transform, aside.GetComponent<moveto> ().movetome);
		// One enemy hit of 50 has landed on the horseman, taking it from 200 to 150.
		Assert.Equal (200f - 50f, horseman.health);
		Assert.True (near.GetComponent<Animation> ().IsPlaying ("attack") && far.GetComponent<Animation> ().IsPlaying ("walk"));
		ClearEnemies ();
		moveto ally = Spawn (Play.Get<instantiate> ("spawner").sword, 0f, 5.5f).GetComponent<moveto> ();
		Spawn (Enemy.spear, 0f, 4.9f, true);
		Engine.Frame (Play.dt);
		// One frame after the new enemy spawns, it has hit the swordsman nearest to it, taking 150
		// to 100, while the horseman keeps its 150.
		Assert.Equal (150f - 50f, ally.health);
		Assert.Equal (200f - 50f, horseman.health);
	}

	[Fact]
	public void AKillPaysDiamondsFillsTheKillBarAndCountsOnce ()
	{
		Play.Battle (1, 400f);
		ClearEnemies ();
		// Two enemies spawn at the same spot and keep walking. The first uses the Player prefab
		// field of the enemy spawner.
		GameObject horse = Spawn (Enemy.Player, 0f, 20f), spear = Spawn (Enemy.spear, 0f, 20f);
		Engine.Frame (Play.dt);
		horse.GetComponent<moveto> ().health = 0f;
		int diamonds = PlayerPrefs.GetInt ("diamond");
		Play.Wait (1.1f);
		Assert.True (Play.Get<AudioSource> ("horsedeath").isPlaying && !Play.Get<AudioSource> ("deadsound").isPlaying);
		Assert.True (horse.GetComponent<Animation> ().IsPlaying ("death"));
		Assert.True (Play.Find ("alipre"));
		Assert.Equal (0.5f, Play.Get<Image> ("killbar").fillAmount);
		Play.Wait (1f);
		// The range allows for the slow diamond trickle seen in the intro test during the same
		// second.
		Assert.InRange (PlayerPrefs.GetInt ("diamond") - diamonds, 150, 151);
		Assert.False (Play.Find ("alipre"));
		// The dead enemy outlives its kill payout by about a second before it is destroyed.
		Assert.True (horse);
		Play.Wait (1f);
		Assert.False (horse);
		spear.GetComponent<moveto> ().health = 0f;
		Play.Wait (1.1f);
		// Calling way again on a dead enemy must not count a third kill, so the total stays at 2.
		spear.GetComponent<moveto> ().way ();
		Assert.True (Play.Get<AudioSource> ("deadsound").isPlaying);
		Assert.Equal (2f, wavemanager.totalenemykilled);
	}

	[Fact]
	public void ArchersShootEnemiesAndEnemyArchersShootUnitsOrTheMeter ()
	{
		Play.Battle ();
		ClearEnemies ();
		// A wall health of 500 shows exactly two archers.
		Assert.True (Play.Find ("archer1") && Play.Find ("archer2") && !Play.Find ("archer3"));
		moveto target = Spawn (Enemy.spear, 0f, 1f, true).GetComponent<moveto> ();
		// This polls in 0.1 second steps, for up to 6 seconds, until the first arrow lands. The
		// health is then expected to be a multiple of 5, so every arrow deals a whole number of
		// fives.
		for (int i = 0; i < 60 && target.health == 60f; i++)
			Play.Wait (0.1f);
		Assert.True (target.health < 60f && target.health % 5f == 0f);
		ClearEnemies ();
		Transform arrow = Spawn (Play.Get<moveto> ("archer1").spear, 0f, 3.5f).transform;
		// Nothing may be printed, so an arrow in flight logs no errors.
		Assert.Equal ("", Play.Printed (() => Play.Wait (0.1f)));
		Assert.True (arrow.position.z > 4f && arrow.position.x == 0f);
		float z = arrow.position.z;
		Engine.Run (0.1f, Play.dt / 2f);
		// Worked number: 0.1 seconds at half the usual step still moves the arrow exactly 1 unit,
		// so its speed of 10 per second does not depend on the frame length.
		Assert.Equal (z + 1f, arrow.position.z, 3);
		Spawn (Enemy.arrow, 0f, 3.5f);
		Play.Wait (0.1f);
		// With no units on the field, an enemy arrow aims at the meter.
		Assert.Same (Play.Find ("meter").transform, Play.Get<throwme> ("enemyarrow(Clone)").target1);
		Play.Click ("spawner", "swordman");
		moveto sword = Play.Get<moveto> ("swordman(Clone)");
		Play.Wait (1.1f);
		// Once a swordsman is recruited, enemy arrows take its health down in steps of 10.
		Assert.True (sword.health < 150f && sword.health % 10f == 0f);
	}

	[Fact]
	public void SpearMachineAimsAtTheNearestEnemyAndWaitsOutItsCooldown ()
	{
		Play.Battle (1, 400f);
		ClearEnemies ();
		// With no enemies present, throwit spawns nothing and leaves the button usable.
		Play.Click ("machinebutton", "throwit");
		Assert.Null (Play.Find ("machinespear(Clone)"));
		Assert.True (Play.Get<Button> ("machinebutton").interactable);
		GameObject near = Spawn (Enemy.spear, 3f, 12f, true), far = Spawn (Enemy.spear, 0f, 25f, true);
		Engine.Frame (Play.dt);
		Transform machine = Play.Find ("spearmachine").transform;
		Assert.Same (near.transform, Play.Get<throwspear> ("spearmachine").target);
		// The machine's forward vector must equal the unit vector towards the nearer enemy, within
		// 0.01.
		Assert.True (Vector3.Distance (machine.forward, (near.transform.position - machine.position) * (1f / Vector3.Distance (near.transform.position, machine.position))) < 0.01f);
		// The thrown spear prints the name of an enemy it reaches.
		string printed = Play.Printed (() => { Play.Click ("machinebutton", "throwit"); Play.Wait (2f); });
		Assert.Contains ("enemyspear(Clone)", printed);
		// Each enemy drops from 60 to 30, so one spear damages both the near and the far enemy.
		Assert.Equal (new[] { 30f, 30f }, new[] { near.GetComponent<moveto> ().health, far.GetComponent<moveto> ().health });
		// During the cooldown the button no longer accepts throwit.
		Assert.False (Engine.Send ("machinebutton", "throwit"));
		Play.Wait (1.1f);
		Assert.Null (Play.Find ("machinespear(Clone)"));
		// Worked number: 2 plus 1.1 plus 7 seconds is 10.1, just past the machine time of 10.0
		// shown in the upgrade tests, so the machine can fire again.
		Play.Wait (7f);
		Play.Click ("machinebutton", "throwit");
		Assert.NotNull (Play.Find ("machinespear(Clone)"));
	}

	[Fact]
	public void EnemiesAtTheGateWearItDownAndTheStopwallSwingsTheDoors ()
	{
		Play.Battle (1, 400f);
		ClearEnemies ();
		gatehealth gate = Play.Get<gatehealth> ("gate");
		Assert.Equal (400f, gate.health);
		// This enemy is not standing, so it walks from z 9 to the gate.
		Spawn (Enemy.spear, 0f, 9f);
		Play.Wait (1f);
		Assert.True (Play.Get<openclose> ("leftdoor").open);
		Play.Wait (2.5f);
		// By now the left door has swung until its forward vector points along +x.
		Assert.True (Play.Find ("leftdoor").transform.forward.x > 0.9f);
		// Gate damage arrives in steps of 50.
		Assert.True (gate.health < 400f && gate.health % 50f == 0f);
		// With 50 health left, one more hit ends the battle.
		gate.health = 50f;
		Play.Wait (1.1f);
		Assert.True (Play.Find ("lost"));
	}

	[Fact]
	public void TheLastKillWinsUnlocksTheNextLevelAndPaysOnce ()
	{
		Play.Battle (1, 400f);
		// The kill itself unlocks wave 2 and pays 1 cash straight away, taking the starting 1 cash
		// to 2, before the won panel appears.
		KillAll ();
		Assert.Equal (2, PlayerPrefs.GetInt ("lockno"));
		Assert.Equal (2, PlayerPrefs.GetInt ("cash"));
		Assert.False (Play.Find ("won"));
		// The win sound, the won panel and an ad message all arrive within the next 2 seconds.
		string printed = Play.Printed (() => Play.Wait (2f));
		Assert.True (Play.Get<AudioSource> ("winsound").isPlaying && Play.Find ("won"));
		Assert.Contains ("ad: Heyzap interstitial", printed);
		Play.Wait (1f);
		Assert.Equal ("2", Play.Text ("wincash"));
		// A second later the cash is still 2, so the reward is paid once.
		Assert.Equal (2, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void OnlyTheFrontierWaveOfTheCurrentEnvironmentUnlocks ()
	{
		Play.Battle (1, 400f);
		// Written after entering the battle, so the unlock goes to environment 2's key while
		// lockno stays 1.
		PlayerPrefs.SetInt ("envo", 2);
		KillAll ();
		Assert.Equal (2, PlayerPrefs.GetInt ("lockno1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("lockno"));
		Play.Click ("wavemanager", "restart");
		Play.Wait (0.1f);
		KillAll ();
		Assert.Equal (2, PlayerPrefs.GetInt ("lockno1"));
		// Replaying wave 1 leaves lockno1 at 2, yet pays again: 1 to 2 to 3 cash.
		Assert.Equal (3, PlayerPrefs.GetInt ("cash"));
	}

	[Fact]
	public void ALossStopsTimeOnceAndTheAdProvidersTakeTurns ()
	{
		Play.Battle (1, 400f);
		Play.Get<gatehealth> ("gate").health = 0f;
		// Zero gate health is noticed within 0.1 seconds. The loss shows an ad, the lost panel and
		// stops time.
		Assert.Contains ("ad: Unity Ads video", Play.Printed (() => Play.Wait (0.1f)));
		Assert.True (Play.Find ("lost"));
		Assert.Equal ("Lost", Play.Text ("result"));
		Assert.Equal (0f, Time.timeScale);
		// No further ad message follows, so the loss is handled once while time stays stopped.
		Assert.DoesNotContain ("ad:", Play.Printed (() => Play.Wait (0.5f)));
		Play.Click ("wavemanager", "restart");
		Play.Wait (0.1f);
		Play.Get<gatehealth> ("gate").health = 0f;
		// A second loss after restart prints a different ad message, so the providers alternate.
		Assert.Contains ("ad: Google interstitial", Play.Printed (() => Play.Wait (0.1f)));
	}

	[Fact]
	public void PauseUpgradesAndLeavingTheBattle ()
	{
		Play.Battle (1, 400f);
		// Pausing also prints an ad message.
		Assert.Contains ("ad: Heyzap interstitial", Play.Printed (() => Play.Click ("wavemanager", "pauseit")));
		Assert.True (Play.Find ("pause"));
		Assert.Equal (0f, Time.timeScale);
		Play.Click ("wavemanager", "unpauseit");
		Assert.False (Play.Find ("pause"));
		Assert.Equal (1f, Time.timeScale);
		// Written just before the three upgrade handlers run. The expected results are 7, 7 and 2,
		// with the menu test showing playerarrow starting at 5.
		PlayerPrefs.SetInt ("waveno", 120);
		Play.Click ("wavemanager", "upgradeplayerarrow");
		Play.Click ("wavemanager", "upgradeplayerhorse");
		Play.Click ("wavemanager", "upgradeplayerneza");
		Assert.Equal (new[] { 7f, 7f, 2f }, new[] { PlayerPrefs.GetFloat ("playerarrow"), PlayerPrefs.GetFloat ("playerhorse"), PlayerPrefs.GetFloat ("playerneza") });
		// Both handlers reload the battle scene, which creates a new wavemanager object.
		foreach (string method in new[] { "restart", "waveupdate" }) {
			GameObject manager = Play.Find ("wavemanager");
			Play.Click ("wavemanager", method);
			Assert.Equal (2, Application.loadedLevel);
			Assert.NotSame (manager, Play.Find ("wavemanager"));
		}
		Play.Click ("wavemanager", "next");
		Engine.Frame (Play.dt);
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Play.Find ("levelselect"));
		Play.Click ("level1", "playit");
		Play.Wait (5.1f);
		// The home handler also returns to scene 1, but unlike next it does not open the level
		// select.
		Play.Click ("wavemanager", "home");
		Engine.Frame (Play.dt);
		Assert.Equal (1, Application.loadedLevel);
		Assert.False (Play.Find ("levelselect"));
	}

	[Fact]
	public void SceneryTurnsAwayFromItsTargetAndPatrolsBetweenTwoPoints ()
	{
		Play.Battle (1, 400f);
		Play.Wait (3f);
		// After 3 seconds the banner faces a fixed direction, within 0.05.
		Assert.True (Vector3.Distance (Play.Find ("banner").transform.forward, new Vector3 (0.832f, 0f, 0.555f)) < 0.05f);
		Transform patrol = Play.Find ("patrol").transform;
		Play.Wait (32f);
		float z = patrol.position.z;
		Play.Wait (1f);
		// About 35 seconds in, the patrol is between z 12 and 18 and moving towards lower z, which
		// puts it on its way back.
		Assert.True (z > 12f && z < 18f && patrol.position.z < z);
	}
}
