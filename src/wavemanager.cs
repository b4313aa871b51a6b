/*
 * Runs the in-battle HUD and result flow. It reads saved cash, diamonds, wave and unlock counters
 * from PlayerPrefs, fills a progress bar from two static kill counters, and handles the pause,
 * restart, home and next-level buttons. Update polls flags every frame; when isresult or ifail is
 * set together with adkey, it runs the win or loss handling once and clears adkey. A win grants 1
 * cash and may raise the unlock counter for the current environment. It then calls showon after 2
 * seconds, which calls adddiamond one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class wavemanager : MonoBehaviour {
	public GameObject alipre;
	
	public GameObject sharlata;
public	Text wintext;
	public Button[] mybuttons;
	public Text menucash;
	public GameObject envoirnment1;
	public GameObject envoirnment2;
	public Text mycash;
	public Image imagewave;
	public Text showwave;
	public bool isarena;
	/// <summary>
	/// These counters are static, so every wavemanager shares them and other scripts can reach them
	/// without a reference. Start resets the kill count only outside arena mode.
	/// </summary>
	public static float totalenemykilled;
	public static float tokill;
	public bool adkey;
	public  GameObject won;
	public GameObject loose;
	public GameObject pause;
	public bool isresult;
	public bool ifail;
	public Text result;
	public GameObject okpanel;
	
	// Use this for initialization
	void Start () {
		wintext.text = PlayerPrefs.GetInt ("cash").ToString();
		// Only the value 1 in musics turns the music volume up here; the win branch in Update
		// mutes it again.
		if (PlayerPrefs.GetInt ("musics") == 1) {
			GameObject.Find("soundmusic").	GetComponent<AudioSource> ().volume = 1;
		}
		if (PlayerPrefs.GetInt ("envo") == 1) {
			envoirnment1.SetActive(true);
			envoirnment2.SetActive(false);
		}
		if (PlayerPrefs.GetInt ("envo") == 2) {
			envoirnment2.SetActive(true);
			envoirnment1.SetActive(false);
		}
		isresult = false;
		ifail = false;
		if (isarena == false) {
			totalenemykilled = 0;
		
		}
		isresult = false;
		ifail = false;

		if (!PlayerPrefs.HasKey ("waveno")) {
			PlayerPrefs.SetInt ("waveno",1);
		}
		// insta marks that the first-run panel has been shown; the game stays paused until okgame.
		if (!PlayerPrefs.HasKey ("insta")) {
			
			okpanel.SetActive (true);
			PlayerPrefs.SetInt ("insta",1);
			Time.timeScale=0f;
		}
	}
	public void okgame(){
		
		okpanel.SetActive (false);
		Time.timeScale=1f; 
	}
	public void waveupdate(){
		Application.LoadLevel(2);
	}
	/// <summary>
	/// timeScale is reset before loading because it is global and keeps a paused 0 across scene
	/// loads. home and next do the same.
	/// </summary>
	public void restart(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("levelme", 0);
		Time.timeScale=1f;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void pauseit(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		pause.SetActive (true);
		Time.timeScale = 0;

		// Shows a rewarded video when Unity Ads has one ready, and otherwise a Heyzap
		// interstitial.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);}
		
		else{
			Heyzap.HZInterstitialAd.Show();
		}

	}
	void HandleShowResult (ShowResult result)
	{
		if (result == ShowResult.Finished) {
		} 
	}
	public void unpauseit(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		pause.SetActive (false);
		Time.timeScale = 1;
	}
	public void home(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("levelme", 0);
		Time.timeScale=1f;
		Application.LoadLevel (1);
	}
	public void next(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		Time.timeScale=1f;
		// levelme is set to 1 here and to 0 by restart and home before scene 1 loads; whatever
		// reads it is not in this class.
		PlayerPrefs.SetInt ("levelme", 1);
		Application.LoadLevel(1);
	}
	void falseit()
	{
		alipre.SetActive(false);
	}
	// Update is called once per frame
	void Update () {

		// Consumes the one-shot merijaanchor flag: alipre shows now, and falseit hides it one
		// second later.
		if (PlayerPrefs.GetInt ("merijaanchor") == 1) {
			
			Invoke ("falseit",1f);
			alipre.SetActive(true);
			PlayerPrefs.SetInt ("merijaanchor",0);}

		// Button 0 needs 300 diamonds and buttons 1 and 2 need 200. Example: 250 diamonds enables
		// only buttons 1 and 2.
		if (PlayerPrefs.GetInt ("diamond") < 300) {
			mybuttons [0].interactable = false;
		
		
		} else {
			mybuttons [0].interactable = true;
		
		}
		if (PlayerPrefs.GetInt ("diamond") < 200) {
			mybuttons [2].interactable = false;
			mybuttons [1].interactable = false;
		
		} else {
			mybuttons [2].interactable = true;
			mybuttons [1].interactable = true;
		
		}
		menucash.text = "" + PlayerPrefs.GetInt ("cash");
		if (mycash) {
			mycash.text = "" + PlayerPrefs.GetInt ("cash");
		}

		if (!isarena) {
			// Example: 5 killed out of a tokill of 20 gives a fill of 0.25.
			imagewave.fillAmount = totalenemykilled / tokill;
		}
		if (isresult) {
			if (adkey) {
				if (PlayerPrefs.GetInt ("musics") == 1) {
					GameObject.Find("soundmusic").	GetComponent<AudioSource> ().volume = 0;
				}
				
				if (PlayerPrefs.GetInt ("envo") == 1) {
					// The unlock counter moves only when the finished wave is at or past it, so
					// replaying an earlier wave unlocks nothing. Any envo other than 1 uses
					// lockno1.
					if (PlayerPrefs.GetInt ("waveno") >= PlayerPrefs.GetInt ("lockno")) {
						PlayerPrefs.SetInt ("lockno", PlayerPrefs.GetInt ("lockno") + 1);
					}
					


				} else {
					if (PlayerPrefs.GetInt ("waveno") >= PlayerPrefs.GetInt ("lockno1")) {
						PlayerPrefs.SetInt ("lockno1", PlayerPrefs.GetInt ("lockno1") + 1);
					}
				
					
				}

				PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + 1);
	// Clearing adkey makes this block run once per result instead of every frame.
	adkey = false;
	Invoke ("showon",2f);
		}
}
if (ifail) {
	if (adkey) {
		// admob1 alternates the loss ad between the Google interstitial and Unity Ads on
		// successive losses.
		if (PlayerPrefs.GetInt ("admob1") ==1) {
			PlayerPrefs.SetInt ("admob1", 0);
			GameObject.Find ("google").GetComponent<GoogleMobileAdsDemoScript> ().ShowIntersitial ();
			
			
		} else {
			Advertisement.Show ();
			PlayerPrefs.SetInt ("admob1", 1);
		}
		
		Time.timeScale = 0;
		loose.SetActive (true);
		adkey = false;
	}
result.text = "Lost";
}

}
	public void showon()
	{
		// Shows the win panel first; adddiamond then refreshes the cash text and hides sharlata
		// one second later.
		GameObject.Find ("winsound").	GetComponent<AudioSource> ().Play ();
		sharlata.SetActive (true);
		won.SetActive (true);
		Invoke ("adddiamond", 1);
		
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
			
		}
		else{
			Heyzap.HZInterstitialAd.Show();
		}


	}
	public void adddiamond()
	{
		wintext.text = PlayerPrefs.GetInt ("cash").ToString();
		sharlata.SetActive (false);
		}
public void upgradeplayerarrow(){
	GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
	
	// waveno/50 is integer division done before conversion to float, so waves 1 to 49 add 0 and
	// wave 100 adds 2. The horse and neza upgrades below use the same step.
	PlayerPrefs.SetFloat ("playerarrow",PlayerPrefs.GetFloat("playerarrow")+PlayerPrefs.GetInt ("waveno")/50);
}

	public void upgradeplayerhorse(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		
		PlayerPrefs.SetFloat ("playerhorse",PlayerPrefs.GetFloat("playerhorse")+PlayerPrefs.GetInt ("waveno")/50);
	}
		public void upgradeplayerneza(){
		GameObject.Find ("buttonclicksound").GetComponent<AudioSource> ().Play ();
		
		PlayerPrefs.SetFloat ("playerneza",PlayerPrefs.GetFloat("playerneza")+PlayerPrefs.GetInt ("waveno")/50);
	}
}
