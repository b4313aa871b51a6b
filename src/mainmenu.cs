/*
 * Runs the main menu. On first launch it seeds PlayerPrefs defaults; afterwards it switches menu
 * panels on button presses, lets the player browse seven opponents and then seven gladiators with
 * their strength and price, and locks level buttons by the saved progress of each environment. The
 * browse methods, Update and purchase share the selection state held in opo and startplayer.
 * Choices reach the next scene only through PlayerPrefs keys such as waveno, envo, opome and
 * playgladiator. Each load path shows the spinner and waits 5 seconds through Invoke, then forload
 * shows an ad and loads scene index 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using VacuumShaders.TerrainToMesh;
public class mainmenu : MonoBehaviour {

	public GameObject back ;
	public Sprite lockers ;

	/// <summary>
	/// Level-button sprites with the same index as nobutton; sps[j] is read for each unlocked
	/// button j, so each such index needs an entry.
	/// </summary>
	public Sprite[] sps ;

	public Button[] nobutton;



	public Button conti ;
	public Text pricetext ;

	/// <summary>
	/// Purchase cost for each index opo, read by Update and purchase.
	/// </summary>
	public int[] price ;
	public GameObject locks ;

	public Text target ;
	public GameObject opobutton, playerbutton;
	public GameObject plpanel, opopanel ;
	public Text opostrength;
	/// <summary>
	/// Base strength for each opo. Once startplayer is set, 10 is added for indexes 0 and 1 and 30
	/// for the rest, so a base of 50 at index 2 shows 80.
	/// </summary>
	public	float[] strength ;
	public Sprite[] oposprites ;
	public Sprite[] playsprites ;
	public Image opoimage ;
	public GameObject decisionpanel ;
	public GameObject gladiator ;
	/// <summary>
	/// Current index while browsing; it wraps between 0 and 6, so oposprites, strength and price
	/// each need seven entries.
	/// </summary>
	int opo=0 ;
	public GameObject morepanel ;
	public GameObject[] myimages ;
	public Text text ;
	public GameObject rating ;
	public GameObject spin ;
	public GameObject  controlpanel ;
	public GameObject main ;
	public GameObject quit ;
	int imageno =0;
	public GameObject setting ;
	/// <summary>
	/// False while an opponent is being chosen and true while a player is being chosen; it picks
	/// the strength bonus and turns on the ownership check in Update.
	/// </summary>
	bool startplayer ;
	public GameObject mypanel;
	public GameObject levelselct ;
	/// <summary>
	/// Set to 2 by playwave and to 3 by setplayer and selectit before a load.
	/// </summary>
	public int no =0 ;

	public void openmore(){

		morepanel.SetActive (true);
	
	}
	public void closemore(){

		morepanel.SetActive (false);
	}
	/// <summary>
	/// Steps forward through the seven entries, wrapping 6 back to 0, then redraws the image and
	/// strength.
	/// </summary>
	public void nextopo(){
		if (opo != 6) {
			opo++;

		} else {

			opo = 0;

		}
		opoimage.sprite = oposprites [opo];
		// The nested conditional adds 0 while choosing an opponent, otherwise 10 or 30, the same
		// rule used by preopo and nexttoplayer.
		opostrength.text ="strength: "+(strength[opo]+(!startplayer ? 0f : opo <= 1 ? 10f : 30f)).ToString()+ "pound";
	}


	public void nexttoplayer(){
		startplayer = true;

		// The opponent index has to be saved before opo is reset to 0 below, or 0 would always be
		// stored.
		PlayerPrefs.SetInt ("opome",opo);
		opo = 0 ;
		target.text="Select Player";
		opobutton.SetActive (false);
		playerbutton.SetActive (true);

		opoimage.sprite = oposprites [opo];
		// opo was just set to 0, so the +10 branch is the one taken here.
		if (opo <= 1) {
		
			opostrength.text ="strength: "+(strength[opo]+10f).ToString()+ "pound";


		} else {
	
			opostrength.text ="strength: "+(strength[opo]+30f).ToString()+ "pound";

		}
	}

	public void opensetting(bool setme){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		if (setme) {
		
			setting.SetActive (true);
		} else {

			setting.SetActive (false);



		}
	
	
	
	}

	/// <summary>
	/// Steps backward, wrapping 0 to 6, with the same strength rule as nextopo.
	/// </summary>
	public void preopo(){


		if (opo != 0) {
			opo--;
			
		} else {
			
			opo = 6;
			
		}
		opoimage.sprite = oposprites [opo];

		if (!startplayer) {
			opostrength.text ="strength: "+strength[opo].ToString()+ "pound";
		} else if (opo <= 1) {
			
			opostrength.text ="strength: "+(strength[opo]+10f).ToString()+ "pound";
			
			
		} else {
			
			opostrength.text ="strength: "+(strength[opo]+30f).ToString()+ "pound";
			
		}
	}
	// Use this for initialization
	void Start () {


		// With lockno and lockno1 at 1, only the first level button of each environment starts
		// unlocked.
		if (!PlayerPrefs.HasKey ("lockno")) {

	
			PlayerPrefs.SetFloat("playersword",4f);
			PlayerPrefs.SetInt("lockno",1);
			PlayerPrefs.SetInt ("lockno1", 1);


			

		}
		// These defaults hang on the wallinuse key, so they are written once, when that key is
		// first missing.
		if (!PlayerPrefs.HasKey("wallinuse")) {
			
			PlayerPrefs.SetInt("waveno",1);
			PlayerPrefs.SetInt("wallinuse",0);
			PlayerPrefs.SetFloat("playerarrow",3f);
			PlayerPrefs.SetFloat("playerspear", 4f);
			PlayerPrefs.SetFloat("playerhorse",5f);
			PlayerPrefs.SetFloat("wallhealth",500f);
			PlayerPrefs.SetFloat("cooldownshriek",5f);
			PlayerPrefs.SetFloat("machinetime",10f);

		}

		// Only the first gladiator starts owned; Update looks up "talwar" plus opo to decide
		// whether to show the lock.
		if (!PlayerPrefs.HasKey ("talwar0")) {
			PlayerPrefs.SetInt("talwar0",1);
			PlayerPrefs.SetInt("talwar1",0);
			PlayerPrefs.SetInt("talwar2",0);
			PlayerPrefs.SetInt("talwar3",0);
			PlayerPrefs.SetInt("talwar4",0);
			PlayerPrefs.SetInt("talwar5",0);
			PlayerPrefs.SetInt("talwar6",0);
			PlayerPrefs.SetInt("talwar7",0);
		}
		// On the first run the arrow value is set to 5, replacing the 3 set above.
		if(!PlayerPrefs.HasKey("pres")){

			PlayerPrefs.SetInt("pres",1);
			PlayerPrefs.SetFloat("playerarrow",5f);
		}
	

		PlayerPrefs.SetInt("menu",1);
		StartCoroutine (blinker ());


		// With a timeScale of 0, blinker's WaitForSeconds and the 5 second Invoke delays used for
		// loading would never elapse.
		Time.timeScale = 1;

		if (!PlayerPrefs.HasKey ("control")) {
			PlayerPrefs.SetInt ("control",2);
		}

		if (!PlayerPrefs.HasKey ("cash")) {
			PlayerPrefs.SetInt ("cash", 1);
			PlayerPrefs.Save();
		}


		// When levelme is 1 the level select opens at once, locking buttons by lockno1 if envo is
		// 2 and by lockno otherwise. With a value of 3, buttons 0 to 2 keep their sprites and
		// every later one gets the lock sprite and is disabled.
		if (PlayerPrefs.GetInt ("levelme") == 1) {
			back.SetActive(true);
			levelselct.SetActive (true);
			if (PlayerPrefs.GetInt ("envo") == 2) {
			
				for (int j = 0; j < nobutton.Length; j++) {

					if (j + 1 > PlayerPrefs.GetInt ("lockno1")) {
						nobutton [j].GetComponent<Image> ().sprite = lockers;
						nobutton[j].enabled=false;

					} else {
						nobutton [j].GetComponent<Image> ().sprite = sps [j];
					}

				}





			} else {
				for (int j = 0; j < nobutton.Length; j++) {

					if (j + 1 > PlayerPrefs.GetInt ("lockno")) {
					
						nobutton [j].GetComponent<Image> ().sprite = lockers;
						nobutton[j].enabled=false;
					} else {
						nobutton [j].GetComponent<Image> ().sprite = sps [j];
					}

				}

			}

		}


	








	
	}



	IEnumerator blinker(){
	
		imageno = 0;
		// imageno is never negative, so this cycles for as long as the coroutine runs. It shows
		// two images at a time for 3 seconds each and wraps after index 12.
		while (imageno >= 0) {
		

			// Each pass makes exactly two images active, those at imageno and imageno+1, and hides
			// all others.
			for(int j=0;j<myimages.Length;j++){

				if (j==imageno||j==imageno+1) {
					myimages [j].SetActive (true);
				} else {

					myimages [j].SetActive (false);
				}

			}

			yield return new WaitForSeconds (3f);

			imageno = imageno + 2;



			if (imageno > 12)
				imageno = 0;


		}



	}

	// Update is called once per frame
	void Update () {

		// Cash is redrawn every frame, so a purchase shows up on the next frame.
		text.text =PlayerPrefs.GetInt("cash").ToString () + "$";
		for (int j = 0; j < 7; j++) {
		


		}

		// While choosing a player, an owned gladiator gets the play button; an unowned one gets
		// the lock and its price.
		if (startplayer) {

			if (PlayerPrefs.GetInt ("talwar" + opo) == 1) {
				
				playerbutton.SetActive (true);
				locks.SetActive (false);
			} else {

				pricetext.text="Purchase "+price[opo].ToString()+" $";
				playerbutton.SetActive (false);

				locks.SetActive (true);

			}

			
			
		}





		
	}

	/// <summary>
	/// If cash covers price[opo], the price is taken off and talwar{opo} is set to 1; otherwise
	/// nothing changes. With 500 cash and a price of 300, 200 is left, and on the next frame Update
	/// swaps the lock for the play button.
	/// </summary>
	public void purchase(){

		


		if (PlayerPrefs.GetInt ("cash") >= price [opo]) {

			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") - price [opo]);


			if (opo == 0) {
			
				PlayerPrefs.SetInt ("talwar0", 1);
			}

			if (opo == 1) {
				
				PlayerPrefs.SetInt ("talwar1", 1);
			}

			if (opo == 2) {
				
				PlayerPrefs.SetInt ("talwar2", 1);
			}
			if (opo == 3) {
				
				PlayerPrefs.SetInt ("talwar3", 1);
			}
			if (opo == 4) {
				
				PlayerPrefs.SetInt ("talwar4", 1);
			}
			if (opo == 5) {
				
				PlayerPrefs.SetInt ("talwar5", 1);
			}
			if (opo == 6) {
				
				PlayerPrefs.SetInt ("talwar6", 1);
			}


		}
	
	}

	/// <summary>
	/// Both branches swap the decision panel for the resume panel; conti is made non-interactable
	/// only when waveno is 1.
	/// </summary>
	public void openresume(){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		if (PlayerPrefs.GetInt ("waveno") != 1) {
			decisionpanel.SetActive (false);
			mypanel.SetActive (true);
		
		} else {

			decisionpanel.SetActive (false);
			mypanel.SetActive (true);
			conti.interactable=false;

		}
	}
	public void closeresume(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();

		decisionpanel.SetActive (true);
		mypanel.SetActive (false);
	
	}
	public void resume(){

		playwave ();
	}
	public void reset(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		// The wave is reset to 1 before loading, so the next scene starts from the first wave.
		PlayerPrefs.SetInt ("waveno",1);
		playwave ();

	}
	public void glback(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		startplayer = false;
		opopanel.SetActive (false);
		plpanel.SetActive (false);
		// Clearing opo and startplayer sends the next visit back to opponent selection at index 0.
		opo = 0;
		gladiator.SetActive (false);

	}

	public void play(){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
	
		decisionpanel.SetActive (true);
	
	
	
	}

	public void backfromdecion(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
	
		decisionpanel.SetActive (false);
	
	
	
	}



	public void setplayer(){
	
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		// The chosen gladiator index is passed to the next scene through PlayerPrefs.
		PlayerPrefs.SetInt("playgladiator",opo);
		no = 3;
		spin.SetActive (true);
		Invoke ("forload", 5f);
	
	
	}


	public void opengladiator(){
	
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		opo = 0;
		target.text="Select oponnent";
		opostrength.text="strength: "+strength[opo].ToString()+ "pound";
		opoimage.sprite = oposprites [opo];

		opopanel.SetActive (true);
		opobutton.SetActive (true);
		playerbutton.SetActive (false);
		gladiator.SetActive (true);
	
	}
	public void backgladiator(){
	
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		gladiator.SetActive (false);
	
	}

	/// <summary>
	/// Closing the level select also hides the back object and returns to the decision panel.
	/// </summary>
	public void openlevel(bool selectme){
	
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		levelselct.SetActive (selectme);

		if (!selectme) {
		
			back.SetActive (false);
			decisionpanel.SetActive (true);


		}
	
	
	}

	public void selectit(){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		spin.SetActive (true);
		no = 3;
		Invoke ("forload", 5f);

	
	}


	public void playwave(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		spin.SetActive (true);
		no = 2;
		Invoke ("forload", 5f);
	
	}
	/// <summary>
	/// Writes the chosen wave for the next scene, then loads; unlike playwave it leaves no
	/// unchanged.
	/// </summary>
	public void loadingit(int mywave){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();


		spin.SetActive (true);
		PlayerPrefs.SetInt("waveno",mywave);
		Invoke ("forload", 5f);
	
	}

	/// <summary>
	/// The admob key toggles between the two ad sources on each load: 1 shows the interstitial
	/// through the object named google and sets it to 0, any other value shows a Unity ad and sets
	/// it to 1. The scene load follows at once.
	/// </summary>
	public void forload(){
		if (PlayerPrefs.GetInt ("admob") == 1) {
			PlayerPrefs.SetInt ("admob", 0);

			GameObject.Find ("google").GetComponent<GoogleMobileAdsDemoScript> ().ShowIntersitial ();
		} else {
			Advertisement.Show ();
			PlayerPrefs.SetInt ("admob", 1);
		}
		Application.LoadLevel (2);

	}

	public void rate(string ratelink){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		rating.SetActive (true);
	}
	public void more(string morelink){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		Application.OpenURL (morelink);
	}

	/// <summary>
	/// Rebuilds the button locks, records envo as 1 and opens the level select; unlike Start, it
	/// also re-enables the buttons that are unlocked.
	/// </summary>
	public void envoirnment1(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		back.SetActive (true);
		for (int j = 0; j < nobutton.Length; j++) {
			
			// Environment 1 uses lockno and environment 2 uses lockno1.
			if (j + 1 > PlayerPrefs.GetInt ("lockno")) {
				
				nobutton [j].GetComponent<Image> ().sprite = lockers;
				nobutton[j].enabled=false;
			} else {
				nobutton [j].GetComponent<Image> ().sprite = sps [j];
				nobutton[j].enabled=true;
			}

		}
		PlayerPrefs.SetInt ("envo",1);

		openlevel (true);
	}
	/// <summary>
	/// Same steps as envoirnment1, but for lockno1 and envo 2.
	/// </summary>
	public void envoirnment2(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		back.SetActive (true);
		PlayerPrefs.SetInt ("envo",2);

		for (int j = 0; j < nobutton.Length; j++) {

			if (j + 1 > PlayerPrefs.GetInt ("lockno1")) {

				nobutton [j].GetComponent<Image> ().sprite = lockers;
				nobutton[j].enabled=false;

			} else {
				nobutton [j].GetComponent<Image> ().sprite = sps [j];
				nobutton[j].enabled=true;
			}

		}

		openlevel (true);
	}




	public void quitopen(){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
	
		main.SetActive (false);
		quit.SetActive (true);
		// Shows the incentivized ad when one is available, and otherwise falls back to a Unity ad.
		if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
		

			print ("hz");
			Heyzap.HZIncentivizedAd.Show ();
		} else {
			print ("hz1");

			Advertisement.Show ();

		
		}
	}

	public void quitclose(){

		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		main.SetActive (true);
		quit.SetActive (false);
	
	
	}

	public void appquit(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		Application.Quit ();
	
	
	}

	/// <summary>
	/// Android-only: after the frame ends, builds an ACTION_SEND plain-text intent with a fixed
	/// subject and text, wraps it in a chooser and starts it from Unity's current activity.
	/// </summary>
	IEnumerator ShareAndroidText()
	{
		yield return new WaitForEndOfFrame();
		
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Battle of Lords");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", jChooser);
	}


	public void sharegame(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		StartCoroutine (ShareAndroidText ());

	}
	public void control(){
		controlpanel.SetActive (true);

	}

	/// <summary>
	/// Stores control mode 1; steerc and cross both store 2, the default set in Start.
	/// </summary>
	public void buttonc(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("control",1);
		controlpanel.SetActive (false);


	}

	public void steerc(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("control",2);

		controlpanel.SetActive (false);


	}
	public void cross(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("control",2);
		controlpanel.SetActive (false);

	}


}
