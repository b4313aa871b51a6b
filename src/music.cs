/*
 * Keeps the music and button-sound toggles in PlayerPrefs and shows the matching buttons. On the
 * first run Start stores both flags as 1, then applies the saved state. Music toggles set the
 * volume of the soundmusic object's AudioSource; sound toggles only store the flag and swap their
 * buttons.
 */
using UnityEngine;

public class music : MonoBehaviour
{
    public AudioSource musicsound;
    public AudioSource gamesound;
    public GameObject onbutton;
    public GameObject ofbutton;
    public GameObject offbutton;
    public GameObject oonbutton;

    void Start ()
    {
        if (!PlayerPrefs.HasKey("musics"))
        {
            PlayerPrefs.SetInt("buttonsound", 1);
            PlayerPrefs.SetInt("musics",1);
        }

        if (PlayerPrefs.GetInt("musics") == 1)
        {
            musicon();
        }
        else
        {
            musicoff();
        }
        if (PlayerPrefs.GetInt("buttonsound") == 1)
        {
            soundon();
        }
        else
        {
            soundoff();
        }
    }

    public void musicoff()
    {
        // The button left visible is the one that switches music back on.
        onbutton.SetActive(true);
        ofbutton.SetActive(false);
        PlayerPrefs.SetInt("musics", 0);
        GameObject.Find("soundmusic").GetComponent<AudioSource>().volume = 0f;	
    }

    public void musicon()
    {
        onbutton.SetActive(false);
        ofbutton.SetActive(true);
        GameObject.Find("soundmusic").GetComponent<AudioSource>().volume = 1f;
        PlayerPrefs.SetInt("musics", 1);
    }

    public void soundoff()
    {
        oonbutton.SetActive(true);
        offbutton.SetActive(false);
        PlayerPrefs.SetInt("buttonsound", 0);
    }

    public void soundon()
    {
        oonbutton.SetActive(false);
        offbutton.SetActive(true);
        PlayerPrefs.SetInt("buttonsound", 1);
    }

    void Update ()
    {
	    
	}
}
