using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;
/// <summary>
/// Spawns enemy waves when isai is set, otherwise earns diamonds over time and spends them on
/// player units. Diamonds live in PlayerPrefs key "diamond", so the balance is read back every
/// frame.
/// </summary>
public class instantiate : MonoBehaviour {

	public GameObject sword ;
	public GameObject spear1 ;
	public Text diamonds ;
	public Text wavetext;

	public GameObject Playerpos ;
	public GameObject horsebutton ;
	public GameObject spearbutton ;
	public GameObject arrow ;
	public bool isai ;
	public GameObject clone ;
	public GameObject  Player;
	public GameObject  arrows;
	public GameObject 	spear ;
	public GameObject sword1 ;
	public int diamond;
	public bool enemyhorse;
	public bool enemyspear;
	public bool enemyarrow;
	List<int> lst ;
	int spawnturn = 1;
	public bool horsetime;
	public bool speartime;
	int wave = 1;
	public bool horseit;
	public bool spearit;
	bool earning= true;
	public void instantiateenemy(){

		// spawnturn cycles 1,2,3: 1 spawns arrow and spear, 2 spawns arrow and Player, 3 spawns
		// spear and Player. The even test comes first, so a spawnturn of 6 could never reach the
		// second branch.
		if (spawnturn % 2 == 0) {

			arrows = Instantiate (arrow, transform.position, Quaternion.identity) as GameObject;
			clone = Instantiate (Player, transform.position, Quaternion.identity) as GameObject;

		} else if (spawnturn % 3 == 0) {
	




			spear1 = Instantiate (spear, transform.position, Quaternion.identity) as GameObject;

			clone = Instantiate (Player, transform.position, Quaternion.identity) as GameObject;
	


		} else {
	
			arrows = Instantiate (arrow, transform.position, Quaternion.identity) as GameObject;
			spear1 = Instantiate (spear, transform.position, Quaternion.identity) as GameObject;

	


	}

		// Reset to 0 before the increment so the next call sees 1 again.
		if (spawnturn == 3) {

	
			spawnturn = 0;
		}

		spawnturn = spawnturn + 1;


		// Reschedules itself every 15 seconds until wave reaches waveno. With waveno 3, the
		// calls at wave 1 and 2 reschedule and the third stops, giving three waves.
		if (wave < PlayerPrefs.GetInt ("waveno")) {

			Invoke ("instantiateenemy", 15f);

	

		}
		wave++;
	}

	// Use this for initialization
	void Start () {

		// Each battle restarts the balance at 500, overwriting any stored value.
		diamond = 500;
		PlayerPrefs.SetInt ("diamond", diamond);
		// Two kills are expected per wave, e.g. waveno 4 gives 8.
		wavemanager.tokill = PlayerPrefs.GetInt ("waveno") * 2;
		if (isai) {
			enemyhorse = true;
			Invoke ("increaseenemy", 0f);
		}

		if (!isai) {
			StartCoroutine (incd ());
		}
	
	}


	public void increaseenemy(){
		Invoke ("instantiateenemy", 0f);
	}

	// Update is called once per frame
	void Update () {

		if (!isai) {
			// Purchases write only to PlayerPrefs, so the field is refreshed from there each
			// frame.
			diamond = PlayerPrefs.GetInt ("diamond");
		}
		if (isai) {
			// wave is already one ahead after a spawn, hence the minus one.
			wavetext.text = "wave " + (wave - 1) + " /" + PlayerPrefs.GetInt ("waveno");
		}
		if (!isai) {
			diamonds.text =diamond.ToString();
		}
	

	}
	IEnumerator incd(){

		while (earning) {
			// Adds one diamond every 2 seconds, which is 30 per minute, for as long as earning
			// stays true.
			yield return new WaitForSeconds (2f);
			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") + 1);

		}

	}


	public void clikedme(){

		if (spearit) {
	

		}
		if (horseit) {
		

		}
	}

	void horsetimer(){
	
		horsebutton.GetComponent<Button> ().interactable = true;


	}
	void speartimer(){

		spearbutton.GetComponent<Button> ().interactable = true;




	}





	public void instansiatehorse(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
	


		// Costs 300 and spawns the spear prefab, not a horse.
		if (diamond >= 300) {
		
			spear1 = Instantiate (spear, transform.position, Quaternion.identity) as GameObject;
			horseit = false;
			// The balance is written from the saved value, which the coroutine may have raised since
			// Update.
			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") - 300);
		}


	}


	public void swordman(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();



		if (diamond >= 200) {
		
			sword1 = Instantiate (sword, transform.position, Quaternion.identity) as GameObject;
			horseit = false;

			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") - 200);


		}



	}
	public void instansiatespear(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();



		horseit = false;
		spearit = true;
		// Costs 200 and spawns Player. diamond is reread at once so a second click in the same
		// frame sees the lowered balance.
		if ( diamond >= 200) {
		
			clone = Instantiate (Player, transform.position, Quaternion.identity) as GameObject;
			spearit = false;

			PlayerPrefs.SetInt ("diamond", PlayerPrefs.GetInt ("diamond") - 200);
			diamond = PlayerPrefs.GetInt ("diamond");

		
		}

	}


	public void instan(){


	}

}
