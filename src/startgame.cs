using UnityEngine;

/// <summary>
/// Splash scene: loads scene 1 after about 3.5 seconds (1 plus 2.5).
/// </summary>
public class startgame : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        Invoke("loadad", 1f);

    }
    void loadad()
    {
        Invoke("LoadGameNow", 2.5f);

    }
	// Update is called once per frame
	void Update () {
	
	}

    public void LoadGameNow()
    {
        Application.LoadLevel(1);
    }
}
