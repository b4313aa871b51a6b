/*
 * Trigger that, when a Player- or Enemy-tagged object enters, copies its own open value to the
 * openclose component of every gate1-tagged object, swinging those gates open or shut.
 */
using UnityEngine;

public class stopwall : MonoBehaviour
{


    public bool open;
    void Start ()
    {
	
	}
	

	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider cl)
    {
        if(cl.gameObject.tag=="Player"|| cl.gameObject.tag == "Enemy")
        {
            GameObject[] gate;
            gate = GameObject.FindGameObjectsWithTag("gate1");
            for (int i = 0; i < gate.Length; i++)
            {
                gate[i].GetComponent<openclose>().open = open;
            }
        }
    }
}
