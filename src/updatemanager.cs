/*
 * Drives an upgrade screen whose levels are stored in PlayerPrefs, so they persist between
 * sessions and are shared with any code that reads the same keys. Tab buttons call updater, which
 * highlights one tab and shows its panel. Item buttons call updatevalue, which stores the chosen
 * item in weponaname and previews its current and next value. The buy button calls updateit, which
 * spends one cash on that stored item, so updatevalue or updater("gate") has to run first. Start
 * and Update apply the wall-health unlock tiers and the selected wall from the saved values.
 */
using UnityEngine;
using UnityEngine.UI;

public class updatemanager : MonoBehaviour {
	public Color cl;
	/// <summary>
	/// Three tab buttons; updater colours the selected one green and the other two white, so
	/// indices 0 to 2 must exist.
	/// </summary>
	public Button[] main;
	/// <summary>
	/// Two item buttons on the General Skills panel, highlighted by updatevalue for shriek (0) and
	/// spearmachine (1).
	/// </summary>
	public Button[] plvault;
	/// <summary>
	/// Item buttons for spear, horse and swordy at indices 0, 1 and 2.
	/// </summary>
	public Button[] armyvault;
	/// <summary>
	/// Wall choice buttons, indexed like walls; setwall turns the chosen one green and the rest
	/// white.
	/// </summary>
	public Button[] gv;

	public Text wallvalue;
	public Text wallupdate;
	/// <summary>
	/// Six objects enabled in pairs as saved wall health reaches 500, 1000 and 1500.
	/// </summary>
	public GameObject[] arrowman;
	public Text updatetext;
	public GameObject updatepanel;
	public Text walltext;
	/// <summary>
	/// Paired by index with use: reaching tier i hides locks[i] and shows use[i].
	/// </summary>
	public GameObject[] locks;
	public GameObject[] use;
	public Button updatebutton;
	/// <summary>
	/// Three wall objects; only the one whose index equals the saved wallinuse is active, so a
	/// value outside 0 to 2 leaves none shown.
	/// </summary>
	public GameObject
	[] walls;
	public int prices;
	/// <summary>
	/// One panel per tab: 0 for General Skills, 1 for Gate Power and 2 for Army Skills.
	/// </summary>
	public GameObject[] vault;

	/// <summary>
	/// Detail panels: index 0 holds the troop item details and index 1 the wall details. The Army
	/// tab hides both until an item is picked.
	/// </summary>
	public GameObject[] valued;


	public Text caution;
	public Text heading;
	public Text price;
	public Text damage;
	public Text cooldown;
	public Text updatername;
	/// <summary>
	/// Holds the item key between the selection call (updatevalue, or updater for gate) and
	/// updateit. While it is still null, updateit matches no branch and changes nothing.
	/// </summary>
	private string weponaname;
	// Use this for initialization
	void Start () {
		// Update also applies these tier objects every frame, testing each threshold on its own.
		if (PlayerPrefs.GetFloat ("wallhealth") >= 500) {
			locks [0].SetActive (false);
			use [0].SetActive (true);
			arrowman [1].SetActive (true);
			arrowman [0].SetActive (true);
		} else if (PlayerPrefs.GetFloat ("wallhealth") >= 1000) {
			arrowman [2].SetActive (true);
			arrowman [3].SetActive (true);
			locks [1].SetActive (false);
			use [1].SetActive (true);
		}
		else if (PlayerPrefs.GetFloat ("wallhealth") >= 1500) {
			arrowman [4].SetActive (true);
			arrowman [5].SetActive (true);
			locks [2].SetActive (false);
			use [2].SetActive (true);
		}

		walltext.text = "Wall Health";



		// The damage and cooldown labels serve as the generic current-value and next-value fields.
		// For wall health 450 they read Current ->450 and Update ->500, because each purchase adds
		// 50.
		damage.text = "Current ->" + PlayerPrefs.GetFloat ("wallhealth");

		cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);
		price.text = "1";



		price.text = "1";

		price.text = "1";

		// Shows the wall saved by setwall. GetInt returns 0 for a missing key, so wall 0 shows on
		// a first run.
		for (int t = 0; t < 3; t++) {
			if (t == PlayerPrefs.GetInt ("wallinuse")) {
				walls [t].SetActive (true);
			} else {
				walls [t].SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// A timeScale of 0 freezes time-scaled gameplay while the panel is open; closeme restores it
	/// to 1.
	/// </summary>
	public void openme(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		Time.timeScale = 0f;
		updatepanel.SetActive (true);
	}
	public void closeme(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		Time.timeScale=1f;
		updatepanel.SetActive (false);
	}

	/// <summary>
	/// Switches tabs by name: "player", "gate", and any other string falls through to the Army tab.
	/// Only the gate tab selects an item (wall) by itself; the other tabs wait for updatevalue.
	/// </summary>
	public void updater(string namebox){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		print (namebox);
		if (namebox == "player") {
			
			gv [0].GetComponent<Image>().color=Color.white;
			gv [1].GetComponent<Image>().color=Color.white;
			gv [2].GetComponent<Image>().color=Color.white;
			armyvault [0].GetComponent<Image>().color=Color.white;
			armyvault [1].GetComponent<Image>().color=Color.white;
			main [0].GetComponent<Image>().color=Color.green;
			main [1].GetComponent<Image> ().color = Color.white; 
			main[2].GetComponent<Image>().color=Color.white;
			updatetext.text = "General Skills";

			vault [0].SetActive (true);
			vault [1].SetActive (false);
			vault [2].SetActive (false);

		} else if (namebox == "gate") {
			plvault [0].GetComponent<Image>().color=Color.white;
			plvault [1].GetComponent<Image>().color=Color.white;
			armyvault [0].GetComponent<Image>().color=Color.white;
			armyvault [1].GetComponent<Image>().color=Color.white;

			main [1].GetComponent<Image>().color=Color.green;
			main[0].GetComponent<Image> ().color = Color.white; 
			main [2].GetComponent<Image> ().color = Color.white; 
			// Preselects the wall upgrade so the buy button works on this tab without a further
			// item click.
			weponaname = "wall";
			updatetext.text = "Gate Power";

		
			valued [2].SetActive (false);
			valued [0].SetActive (false);
			valued [1].SetActive (true);
			vault [1].SetActive (true);
			vault [0].SetActive (false);
			vault [2].SetActive (false);

			heading.text = "Wall Defence Booster";



			wallvalue.text = "Current ->" + PlayerPrefs.GetFloat ("wallhealth");

			wallupdate.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);

			cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);
			price.text = "1";



			price.text = "1";

			price.text = "1";

			price.text = "1";
		} else {
			// Any name other than player or gate, including a misspelt one, opens the Army tab.
			plvault [0].GetComponent<Image>().color=Color.white;
			plvault [1].GetComponent<Image>().color=Color.white;
			gv [0].GetComponent<Image>().color=Color.white;
			gv [1].GetComponent<Image>().color=Color.white;
			gv [2].GetComponent<Image>().color=Color.white;

			main[2].GetComponent<Image> ().color = Color.green;
			main [1].GetComponent<Image> ().color = Color.white; 
			main[0].GetComponent<Image>().color=Color.white;

			updatetext.text = "Army Skills";

			valued [1].SetActive (false);
			valued [0].SetActive (false);


			vault [2].SetActive (true);
			vault [0].SetActive (false);
			vault [1].SetActive (false);

		}
	}
	/// <summary>
	/// Saves the choice first, so this loop, Update and the next Start all read the same wallinuse
	/// value.
	/// </summary>
	public void setwall(int k){
		PlayerPrefs.SetInt ("wallinuse", k);
		for (int t= 0; t< 3; t++){
			if (t == PlayerPrefs.GetInt ("wallinuse")) {
				walls [t].SetActive (true);
				gv [t].GetComponent<Image>().color=Color.green;
			}
			else{
				walls [t].SetActive (false);
				gv [t].GetComponent<Image>().color=Color.white;
			}
		}
	}
	/// <summary>
	/// Previews an item without spending anything. It records the item for updateit and shows its
	/// current and next values with one decimal; the damage multipliers are scaled by 100.
	/// </summary>
	public void updatevalue(string namebox){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		weponaname = namebox;
		if (namebox == "spearmachine") {
			plvault [1].GetComponent<Image>().color=Color.green;
			plvault [0].GetComponent<Image>().color=Color.white;
			valued [0].SetActive (true);
			print ("hi");
			caution.text = " Increase fort  Archers   damage.";

			heading.text = "Machine time";




			damage.text = "Current ->" + PlayerPrefs.GetFloat ("machinetime").ToString("f1");

			// machinetime falls by 0.1 per purchase, so 2.0 previews as Update ->1.9.
			cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("machinetime")-0.1f).ToString("f1");
			price.text = "1";

		}
		print ("hi");
		if (namebox == "shriek") {
			plvault [0].GetComponent<Image>().color=Color.green;
			plvault [1].GetComponent<Image>().color=Color.white;
			valued [0].SetActive (true);
			caution.text = " Increase fort  Archers   damage.";

			heading.text = "Damage  Multiplier";




			// Example: cooldownshriek 1.5 shows Current ->150.0 and Update ->200.0, because each
			// purchase adds 0.5.
			damage.text = "Current ->" + (PlayerPrefs.GetFloat ("cooldownshriek")*100).ToString("f1");

			cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("cooldownshriek")+0.5f)*100).ToString("f1");
			price.text = "1";

		}
		if (namebox == "arrow") {
			valued [0].SetActive (true);
			print ("hi");
			caution.text = " Increase fort  Archers   damage.";

			heading.text = "Archer Damage";




			damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerarrow")*100).ToString("f1");

			// Example: playerarrow 1.2 shows Current ->120.0 and Update ->130.0.
			cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerarrow")+0.1f)*100).ToString("f1");
			price.text = "1";



			price.text = "1";
		}



		if (namebox == "spear") {
			armyvault [0].GetComponent<Image>().color=Color.green;
			armyvault [1].GetComponent<Image>().color=Color.white;
			armyvault [2].GetComponent<Image>().color=Color.white;
			valued [0].SetActive (true);
			print ("hi");
			heading.text = "Spearmen Damage";




			damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerspear")*100).ToString("f1");

			cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerspear")+0.1f)*100).ToString("f1");
			price.text = "1";



			price.text = "1";

			price.text = "1";
		}
		if (namebox == "swordy") {
			armyvault [2].GetComponent<Image>().color=Color.green;
			armyvault [1].GetComponent<Image>().color=Color.white;
			armyvault [0].GetComponent<Image>().color=Color.white;
			valued [0].SetActive (true);
			print ("hi");
			heading.text = "Swordman Damage";




			damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playersword")*100).ToString("f1");

			cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playersword")+0.1f)*100).ToString("f1");
			price.text = "1";



			price.text = "1";

			price.text = "1";
		}



		if (namebox == "horse") {
			armyvault [1].GetComponent<Image>().color=Color.green;
			armyvault [0].GetComponent<Image>().color=Color.white;
			armyvault [2].GetComponent<Image>().color=Color.white;
			valued [0].SetActive (true);
			print ("hi");
			heading.text = "Horsemen Damage";




			damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerhorse")*100).ToString("f1");

			cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerhorse")+0.1f)*100).ToString("f1");
			price.text = "1";


		}



		if (namebox == "wall") {
			walltext.text = "Wall Health";
			print ("hi");

			heading.text = "Wall Defence Booster";

			wallvalue.text = "Current ->" + PlayerPrefs.GetFloat ("wallhealth");

			damage.text = "Current ->" + PlayerPrefs.GetFloat ("wallhealth");



			wallupdate.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);

			cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);
			price.text = "1";



			price.text = "1";

			price.text = "1";

			price.text = "1";

		}
	}
	/// <summary>
	/// Buys one level of the item in weponaname for 1 cash. With less than 1 cash nothing is saved,
	/// and the labels stay as they were in every branch except wall, which redraws anyway.
	/// </summary>
	public void updateit(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		if (weponaname == "shriek") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("cooldownshriek",PlayerPrefs.GetFloat ("cooldownshriek") + 0.5f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);
				caution.text = " Increase fort  Archers   damage.";

				heading.text = "Machine Damage";




				damage.text = "Current ->" + (PlayerPrefs.GetFloat ("cooldownshriek")* 100).ToString("f1");

				cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("cooldownshriek") + 0.5f) *100).ToString("f1");
				price.text = "1";

			}
		}
		if (weponaname == "arrow") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("playerarrow",PlayerPrefs.GetFloat ("playerarrow") + 0.1f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);

				heading.text = "Archer Damage";




				damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerarrow")* 100).ToString("f1");

				cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerarrow") + 0.1f) *100).ToString("f1");
				price.text = "1";

			}
		} else if (weponaname == "spear") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("playerspear",PlayerPrefs.GetFloat ("playerspear" )+ 0.1f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);



				damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerspear")* 100).ToString("f1");

				cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerspear") + 0.1f) *100).ToString("f1");
				price.text = "1";



				price.text = "1";

			}
		} else if (weponaname == "swordy") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("playersword",PlayerPrefs.GetFloat ("playersword") + 0.1f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);



				damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playersword")* 100).ToString("f1");

				cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playersword") + 0.1f) *100).ToString("f1");
				price.text = "1";



				price.text = "1";

			}
		} else if (weponaname == "wall") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("wallhealth",PlayerPrefs.GetFloat ("wallhealth") + 50f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);
				// Each tier is tested separately, so a purchase that crosses a threshold unlocks
				// that tier at once. Example: 450 + 50 = 500 hides locks[0] and shows use[0].
				if (PlayerPrefs.GetFloat ("wallhealth") >= 500) {
					locks [0].SetActive (false);
					use [0].SetActive (true);
				}
				if (PlayerPrefs.GetFloat ("wallhealth") >= 1000) {
					locks [1].SetActive (false);
					use [1].SetActive (true);
				}
				if (PlayerPrefs.GetFloat ("wallhealth") >= 1500) {
					locks [2].SetActive (false);
					use [2].SetActive (true);
				}

			}
			// Runs whether or not the purchase went through, refreshing the wall labels from the
			// saved health.
			walltext.text = "Wall Health ";


		
			wallvalue.text = "Current ->" + PlayerPrefs.GetFloat ("wallhealth");


		

			wallupdate.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);

			cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("wallhealth")+50);
			price.text = "1";



			price.text = "1";

			price.text = "1";

		} else if (weponaname == "horse") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				PlayerPrefs.SetFloat ("playerhorse",PlayerPrefs.GetFloat ("playerhorse") + 0.1f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);

				damage.text = "Current ->" + (PlayerPrefs.GetFloat ("playerhorse")* 100).ToString("f1");

				cooldown.text = "Update ->" + ((PlayerPrefs.GetFloat ("playerhorse") + 0.1f) *100).ToString("f1");
				price.text = "1";


	
			}
		} else if (weponaname == "spearmachine") {
			if (PlayerPrefs.GetInt ("cash") >= 1) {
				// For machinetime a lower value is the upgrade, so this key decreases while the
				// other keys increase.
				PlayerPrefs.SetFloat ("machinetime", PlayerPrefs.GetFloat ("machinetime") - 0.1f);
				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - 1);

				heading.text = "Machine Time";




				damage.text = "Current ->" + PlayerPrefs.GetFloat ("machinetime").ToString("f1");

				cooldown.text = "Update ->" + (PlayerPrefs.GetFloat ("machinetime") - 0.1f).ToString("f1");
				price.text = "1";



				price.text = "1";

				price.text = "1";

			}
		}
	}


	// Update is called once per frame
	void Update () {
		// Polls PlayerPrefs every frame, so saved wall health unlocks tiers without any event. At
		// 1000 health both the 500 and 1000 blocks run, enabling arrowman 0 to 3.
		if (PlayerPrefs.GetFloat ("wallhealth") >= 500) {
			locks [0].SetActive (false);
			use [0].SetActive (true);
			arrowman [1].SetActive (true);
			arrowman [0].SetActive (true);
		}
		if (PlayerPrefs.GetFloat ("wallhealth") >= 1000) {
			arrowman [2].SetActive (true);
			arrowman [3].SetActive (true);
			locks [1].SetActive (false);
			use [1].SetActive (true);
		}
		if (PlayerPrefs.GetFloat ("wallhealth") >= 1500) {
			arrowman [4].SetActive (true);
			arrowman [5].SetActive (true);
			locks [2].SetActive (false);
			use [2].SetActive (true);
		}

		// Keeps the shown wall matched to wallinuse every frame, even if another script changes
		// the key.
		for (int t = 0; t < 3; t++) {
			if (t == PlayerPrefs.GetInt ("wallinuse")) {
				walls [t].SetActive (true);
			} else {
				walls [t].SetActive (false);
			}
		}

	
	}
   

}
