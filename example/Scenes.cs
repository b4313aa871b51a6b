/*
 * Each of the three builders is filed under a level number. Engine.Load runs the builder after
 * removing the objects that were not kept, and then awakens whatever the builder made active. A
 * new GameObject joins the scene as soon as it is constructed, so the helpers below only name,
 * tag, parent and equip objects, and the builders store them in the scripts' public fields.
 * Objects that scripts copy at run time (units, arrows, the thrown spear) are built the same way
 * and then passed to Engine.Prefab, which removes them from the scene so they are only ever
 * copied. Engine.Wire routes a button's click to a script on another object.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Lays out the game's three scenes as its Unity scenes would: the objects the scripts find or are
/// handed, named and tagged as they find them, with the inspector values they expect. Art is a
/// blank placeholder sprite.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		// The key is the level number passed to Engine.Load and Application.LoadLevel. Program
		// loads level 0 first.
		Engine.Register (0, Splash);
		Engine.Register (1, Menu);
		Engine.Register (2, Battle);
	}

	/// <summary>
	/// An inactive object, or a child of one, is not found by GameObject.Find, awakened or updated
	/// until it and its parents are active.
	/// </summary>
	static GameObject Obj (string name, bool active = true, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.SetActive (active);
		if (parent)
			g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The object and its component share the name. Note that active comes after parent here,
	/// unlike in Obj.
	/// </summary>
	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj (name, active, parent).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent = null) { return Add<Text> (name, parent); }

	/// <summary>
	/// Each button also gets an Image, so Program's Show prints its sprite or colour. The buttons
	/// come back in name order, so [0] is the first name.
	/// </summary>
	static Button[] Buttons (GameObject parent, params string[] names)
	{
		Button[] buttons = new Button[names.Length];
		for (int i = 0; i < names.Length; i++) {
			buttons [i] = Add<Button> (names [i], parent);
			buttons [i].gameObject.AddComponent<Image> ();
		}
		return buttons;
	}

	/// <summary>
	/// Numbering starts at 1: Objs("slide", 14, ...) makes slide1 to slide14.
	/// </summary>
	static GameObject[] Objs (string name, int count, bool active, GameObject parent = null)
	{
		GameObject[] objs = new GameObject[count];
		for (int i = 0; i < count; i++)
			objs [i] = Obj (name + (i + 1), active, parent);
		return objs;
	}

	/// <summary>
	/// Numbering starts at 1, as in Objs: Sprites("level", 10) makes level1 to level10.
	/// </summary>
	static Sprite[] Sprites (string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites [i] = new Sprite (name + (i + 1));
		return sprites;
	}

	/// <summary>
	/// Each sound gets its own object, named as given, so scripts can find it by that name.
	/// </summary>
	static void Sounds (params string[] names)
	{
		foreach (string name in names)
			Add<AudioSource> (name);
	}

	static void Splash ()
	{
		Add<startgame> ("startgame");
	}

	static void Menu ()
	{
		// The sound script sits on the same object as the music source.
		Add<AudioSource> ("soundmusic").gameObject.AddComponent<sound> ();
		Sounds ("buttonclicksound");
		Add<GoogleMobileAdsDemoScript> ("google");
		mainmenu m = Add<mainmenu> ("mainmenu");
		m.main = Obj ("main");
		m.text = Label ("cash", m.main);
		m.myimages = Objs ("slide", 14, true, m.main);
		m.decisionpanel = Obj ("decision", false);
		m.mypanel = Obj ("resumepanel", false);
		// [0] takes the single button that was made.
		m.conti = Buttons (m.mypanel, "continue") [0];
		// A click on "continue" reaches only mainmenu.resume. Send ignores the button's own
		// scripts and refuses any other method name.
		Engine.Wire (m.conti, m, "resume");
		m.back = Obj ("back", false);
		m.levelselct = Obj ("levelselect", false);
		m.lockers = new Sprite ("lock");
		m.sps = Sprites ("level", 10);
		// The ten level buttons sit under the inactive levelselect object, so they cannot be
		// clicked until it is shown.
		m.nobutton = Buttons (m.levelselct, "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "level10");
		GameObject loading = Obj ("loading", false);
		// Numbering is 1-based, so the button level1 gets i = 1. All ten buttons share the same
		// loading object.
		for (int i = 0; i < m.nobutton.Length; i++) {
			playbutton p = m.nobutton [i].gameObject.AddComponent<playbutton> ();
			p.i = i + 1;
			p.loading = loading;
		}
		m.spin = Obj ("spinner", false);
		m.gladiator = Obj ("gladiator", false);
		m.opopanel = Obj ("opponentpanel", false, m.gladiator);
		m.plpanel = Obj ("playerpanel", false, m.gladiator);
		m.target = Label ("target", m.gladiator);
		m.opoimage = Add<Image> ("fighter", m.gladiator);
		m.opostrength = Label ("strength", m.gladiator);
		m.opobutton = Obj ("nextbutton", false, m.gladiator);
		m.playerbutton = Obj ("playbutton", false, m.gladiator);
		m.locks = Obj ("fighterlock", false, m.gladiator);
		m.pricetext = Label ("price", m.locks);
		// The strength and price entries line up by index with the seven fighter and player
		// sprites.
		m.strength = new float[] { 40f, 45f, 50f, 55f, 60f, 65f, 70f };
		m.price = new int[] { 0, 1, 2, 3, 4, 5, 6 };
		m.oposprites = Sprites ("fighter", 7);
		m.playsprites = Sprites ("player", 7);
		m.setting = Obj ("setting", false);
		m.controlpanel = Obj ("controlpanel", false);
		m.morepanel = Obj ("morepanel", false);
		m.rating = Obj ("rating", false);
		m.quit = Obj ("quitpanel", false);
		// The four toggles are active themselves but stay hidden until the setting panel is
		// active.
		music mu = Add<music> ("music");
		mu.onbutton = Obj ("musiconbutton", true, m.setting);
		mu.ofbutton = Obj ("musicoffbutton", true, m.setting);
		mu.oonbutton = Obj ("soundonbutton", true, m.setting);
		mu.offbutton = Obj ("soundoffbutton", true, m.setting);
	}

	// A unit prefab: the numbers let wave 1 be lost with nothing recruited and won by recruiting.
	static moveto Unit (string name, string tag, float health, float attackpower, float stopdistance, float speed)
	{
		// Units are created in the scene and stay there only until the caller hands them to
		// Engine.Prefab. The watcher archers are the exception and stay as scene objects.
		moveto u = Add<moveto> (name);
		u.gameObject.tag = tag;
		// isai follows from the tag: "Enemy" gives true, while "Player" and "watcher" give false.
		u.isai = tag == "Enemy";
		u.health = health;
		u.attackpower = attackpower;
		u.stopdistance = stopdistance;
		// The default gate distance is 1.5. The enemy archer is later changed to 4.
		u.gatedis = 1.5f;
		u.walk = "walk";
		u.attack = "attack";
		u.death = "death";
		// The unit points at its own Transform. Instantiate remaps the field, so each copy points
		// at its own Transform.
		u.spearpos = u.transform;
		// Engine moves an agent with a path by speed × deltaTime each frame. For example, speed 3
		// moves 0.06 per 0.02 s frame.
		u.gameObject.AddComponent<NavMeshAgent> ().speed = speed;
		u.gameObject.AddComponent<Animation> ();
		// The collider keeps the default radius of 0.5, so two units touch once their centres are
		// less than 1 apart.
		u.gameObject.AddComponent<Collider> ();
		return u;
	}

	static GameObject Arrow (string name, bool isenemy, float damage)
	{
		throwme t = Add<throwme> (name);
		t.isenemy = isenemy;
		t.damage = damage;
		t.destroyme = true;
		// The Rigidbody lets Engine move each copy by its velocity every frame.
		t.gameObject.AddComponent<Rigidbody> ();
		return Engine.Prefab (t.gameObject);
	}

	static void Battle ()
	{
		Sounds ("buttonclicksound", "swordsound", "swordsound1", "horsedeath", "deadsound", "bowthrow", "winsound");
		Add<GoogleMobileAdsDemoScript> ("google");
		// This object is found by its "meter" tag and sits just behind the gate at z = -2.
		Obj ("meter", true, null, "meter").transform.position = new Vector3 (0f, 0f, -2f);
		// The player's arrow does 5 damage and the enemy's arrow does 10.
		GameObject arrow = Arrow ("arrow", false, 5f), enemyarrow = Arrow ("enemyarrow", true, 10f);

		wavemanager w = Add<wavemanager> ("wavemanager");
		w.adkey = true;
		w.envoirnment1 = Obj ("environment1");
		w.envoirnment2 = Obj ("environment2", false);
		w.okpanel = Obj ("intro", false);
		w.mycash = Label ("mycash");
		w.imagewave = Add<Image> ("killbar");
		w.showwave = Label ("showwave");
		// The order is horse, sword, spear, so the spawner below takes index 0 for horsebutton and
		// index 2 for spearbutton.
		w.mybuttons = Buttons (null, "horsebutton", "swordbutton", "spearbutton");
		w.alipre = Obj ("alipre", false);
		w.pause = Obj ("pause", false);
		w.menucash = Label ("menucash", w.pause);
		w.won = Obj ("won", false);
		w.wintext = Label ("wincash", w.won);
		w.sharlata = Obj ("sharlata", false, w.won);
		w.loose = Obj ("lost", false);
		w.result = Label ("result", w.loose);

		instantiate player = Add<instantiate> ("spawner");
		// Friendly units spawn at z = 3 and enemies at z = 30, 27 units further along the z axis.
		player.transform.position = new Vector3 (0f, 0f, 3f);
		player.Playerpos = player.gameObject;
		player.diamonds = Label ("diamonds");
		player.horsebutton = w.mybuttons [0].gameObject;
		player.spearbutton = w.mybuttons [2].gameObject;
		// The arguments are health, attack power, stop distance and speed: 150/0/5/3 for the two
		// foot units and 200/0/5/6 for the horseman.
		moveto sword = Unit ("swordman", "Player", 150f, 0f, 5f, 3f), spearman = Unit ("spearman", "Player", 150f, 0f, 5f, 3f), horseman = Unit ("horseman", "Player", 200f, 0f, 5f, 6f);
		// The chained assignment sets every listed flag to true: isswordman and isspear on the
		// swordman, isspear on all three, and ishorse on the horseman.
		sword.isswordman = sword.isspear = spearman.isspear = horseman.isspear = horseman.ishorse = true;
		sword.enemyname = "swordy";
		spearman.enemyname = "spear";
		horseman.enemyname = "horse";
		player.sword = Engine.Prefab (sword.gameObject);
		player.Player = Engine.Prefab (spearman.gameObject);
		player.spear = Engine.Prefab (horseman.gameObject);

		instantiate enemy = Add<instantiate> ("enemyspawner");
		enemy.isai = true;
		enemy.transform.position = new Vector3 (0f, 0f, 30f);
		enemy.wavetext = Label ("wave");
		// Enemy stats: the archer has health 40, attack 0, stop distance 4, speed 5; the spear has
		// 60/50/2/5; the horse has 80/60/2.5/8.
		moveto archer = Unit ("enemyarcher", "Enemy", 40f, 0f, 4f, 5f), spear = Unit ("enemyspear", "Enemy", 60f, 50f, 2f, 5f), horse = Unit ("enemyhorse", "Enemy", 80f, 60f, 2.5f, 8f);
		archer.isarrow = true;
		archer.gatedis = 4f;
		// The enemy archer's spear field holds the enemy arrow prefab.
		archer.spear = enemyarrow;
		horse.ishorse = true;
		enemy.arrow = Engine.Prefab (archer.gameObject);
		enemy.spear = Engine.Prefab (spear.gameObject);
		enemy.Player = Engine.Prefab (horse.gameObject);

		// The gate is tagged "gate", and its open rotation faces +x. LookRotation((1, 0, 0)) is a
		// yaw of 90 degrees.
		GameObject gate = Add<gatehealth> ("gate").gameObject;
		gate.tag = "gate";
		gate.AddComponent<gatepos> ().qc = Quaternion.LookRotation (new Vector3 (1f, 0f, 0f));
		Transform open = Obj ("dooropen").transform, shut = Obj ("doorshut").transform;
		open.rotation = Quaternion.LookRotation (new Vector3 (1f, 0f, 0f));
		// Both doors are tagged "gate1" and share the same open and shut transforms.
		foreach (string name in new[] { "leftdoor", "rightdoor" }) {
			openclose door = Add<openclose> (name);
			door.gameObject.tag = "gate1";
			door.t1 = open;
			door.t2 = shut;
		}
		// Because of the trigger collider, a unit whose centre comes within 1 (0.5 + 0.5) of z = 6
		// gets OnTriggerEnter instead of OnCollisionEnter. The gate opener at z = 8 works the same
		// way.
		stopwall wall = Add<stopwall> ("stopwall");
		wall.open = true;
		wall.transform.position = new Vector3 (0f, 0f, 6f);
		wall.gameObject.AddComponent<Collider> ().isTrigger = true;
		oppengate opener = Add<oppengate> ("oppengate");
		opener.gates = new[] { gate };
		opener.transform.position = new Vector3 (0f, 0f, 8f);
		opener.gameObject.AddComponent<Collider> ().isTrigger = true;

		throwspear machine = Add<throwspear> ("spearmachine");
		machine.transform.position = new Vector3 (3f, 1f, 1f);
		machine.gameObject.AddComponent<spearmovement> ();
		machine.ismachine = true;
		machine.but = Buttons (null, "machinebutton") [0];
		// A click on "machinebutton" runs throwspear.throwit on the machine.
		Engine.Wire (machine.but, machine, "throwit");
		speargone thrown = Add<speargone> ("machinespear");
		// The thrown spear carries stop distance 40 and attack power 30. It becomes a prefab
		// below, so only copies of it fly.
		thrown.stopdistance = 40f;
		thrown.attackpower = 30f;
		thrown.gameObject.AddComponent<spearcollide> ();
		thrown.gameObject.AddComponent<Collider> ();
		machine.spear = Engine.Prefab (thrown.gameObject);

		lookme banner = Add<lookme> ("banner");
		banner.transform.position = new Vector3 (6f, 0f, 4f);
		banner.target1 = Obj ("bannertarget").transform;
		// The patrol starts at x = -6 in line with its two posts at z = 10 and z = 20.
		movetowardstarget patrol = Add<movetowardstarget> ("patrol");
		patrol.transform.position = new Vector3 (-6f, 0f, 4f);
		(patrol.cube1 = Obj ("post1").transform).position = new Vector3 (-6f, 0f, 10f);
		(patrol.cube2 = Obj ("post2").transform).position = new Vector3 (-6f, 0f, 20f);

		updatemanager u = Add<updatemanager> ("updatemanager");
		u.updatepanel = Obj ("upgradepanel", false);
		u.main = Buttons (u.updatepanel, "playertab", "gatetab", "armytab");
		u.updatetext = Label ("tabheading", u.updatepanel);
		u.vault = Objs ("vault", 3, false, u.updatepanel);
		// Only the first vault, holding the player upgrades, starts active. The gate and army
		// vaults start hidden.
		u.vault [0].SetActive (true);
		u.valued = Objs ("values", 3, false, u.updatepanel);
		u.plvault = Buttons (u.vault [0], "shriekbutton", "machinetimebutton");
		u.armyvault = Buttons (u.vault [2], "spearmenbutton", "horsemenbutton", "swordmenbutton");
		u.gv = Buttons (u.vault [1], "wall1button", "wall2button", "wall3button");
		// All three wall locks start active, and the three use markers start inactive.
		u.locks = Objs ("walllock", 3, true, u.vault [1]);
		u.use = Objs ("usewall", 3, false, u.vault [1]);
		u.walltext = Label ("walltext", u.vault [1]);
		u.wallvalue = Label ("wallvalue", u.vault [1]);
		u.wallupdate = Label ("wallupdate", u.vault [1]);
		u.heading = Label ("heading", u.updatepanel);
		u.caution = Label ("caution", u.updatepanel);
		u.damage = Label ("current", u.updatepanel);
		u.cooldown = Label ("next", u.updatepanel);
		u.price = Label ("cost", u.updatepanel);
		u.updatername = Label ("updatername", u.updatepanel);
		u.updatebutton = Buttons (u.updatepanel, "buy") [0];
		u.walls = Objs ("wall", 3, true);
		u.arrowman = new GameObject[6];
		// There are six watchers with speed 0, so their agents never move them. The sides
		// alternate: i = 0 is at x = -2, i = 1 at 3, i = 2 at -4, and i = 3 at 5, all at height 2.
		// Each is built inactive.
		for (int i = 0; i < 6; i++) {
			moveto a = Unit ("archer" + (i + 1), "watcher", 100f, 0f, 6f, 0f);
			a.isarrow = true;
			a.spear = arrow;
			a.transform.position = new Vector3 (i % 2 == 0 ? -2f - i : 2f + i, 2f, 0.5f);
			a.gameObject.SetActive (false);
			u.arrowman [i] = a.gameObject;
		}
	}
}
