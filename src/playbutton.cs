/*
 * Starts a level from a menu button. playit stores the button's wave number i, shows the loading
 * object and, five seconds later, loadingit shows an ad and loads scene 2.
 */
using UnityEngine;

public class playbutton : MonoBehaviour
{
    public int i;
    public GameObject loading;
    void Start ()
    {
	
	}
	

    public void playit()
    {
        PlayerPrefs.SetInt("waveno", i);
        print(PlayerPrefs.GetInt("waveno") + string.Empty);
        loading.SetActive(true);
        Invoke("loadingit", 5f);
    }

    public void loadingit()
    {
        // The admob flag flips on every call, so the interstitial on the google object and Unity's
        // Advertisement take turns.
        if (PlayerPrefs.GetInt("admob") == 1)
        {
            PlayerPrefs.SetInt("admob", 0);
            GameObject.Find("google").GetComponent<GoogleMobileAdsDemoScript>().ShowIntersitial();//play
        }
        else
        {
            UnityEngine.Advertisements.Advertisement.Show();
            PlayerPrefs.SetInt("admob", 1);
        }
        Application.LoadLevel(2);
    }


	void Update () {
	
	}
}
