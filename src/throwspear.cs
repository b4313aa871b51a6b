/*
 * Launcher behind a UI button. In machine mode it retargets the nearest Enemy-tagged object every
 * frame; otherwise target comes from the inspector. throwit plays a click, spawns the spear prefab
 * here and disables the button, and waitme enables it again after the saved machinetime in
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class throwspear : MonoBehaviour
{
    public Button but;
    public GameObject spear;
    public Transform target;
    public bool ismachine;



    float nearestdistance;
    Transform movetome;
    GameObject myspear;
    public static bool mylove;

    void Start ()
    {
      
    }
	
	public void instantiate()
	{
    }
    public void inta()
    {

    }
    void Update ()
    {
        if (ismachine)
        {
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("Enemy");
            if (gos.Length > 0)
            {
                // Seeding from the first enemy lets the strict < in the loop keep the earliest of
                // equally near enemies.
                nearestdistance = Vector3.Distance(gos[0].transform.position, transform.position);
                movetome = gos[0].transform;
            }
            for (int i = 0; i < gos.Length; i++)
            {
                if (Vector3.Distance(gos[i].transform.position, transform.position) < nearestdistance)
                {
                    nearestdistance = Vector3.Distance(gos[i].transform.position, transform.position);
                    movetome = gos[i].transform;
                }

            }
            // With no enemies, target keeps the last pick; once that object is destroyed, Unity's
            // null check fails and throwit does nothing.
            target = movetome;

        }

        // The shared flag is cleared on the next Update of any instance.
        if (mylove)
        {
            mylove = false;
        }
    }
    public void throwit()
    {
       
        if (target)
        {
            GameObject.Find("buttonclicksound").GetComponent<AudioSource>().Play();
            but.interactable = false;
            Instantiate(spear, transform.position, Quaternion.identity);
            
            // waitme is called by name: with machinetime at 3, the button is usable again after 3
            // seconds.
            Invoke("waitme", PlayerPrefs.GetFloat("machinetime"));
        }
    }
    void waiting()
    {

    }
        public void waitme()
        {
         but.interactable = true;
        }
}
