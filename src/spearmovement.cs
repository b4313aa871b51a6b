/*
 * Keeps this object facing the closest Enemy-tagged object, rescanning every frame.
 */
using UnityEngine;

public class spearmovement : MonoBehaviour
{
    Transform movetome;
    float nearestdistance;
    void Start ()
    {
      
    }
	

	void Update ()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        if (gos.Length > 0)
        {
            // Seeding with the first enemy's distance and comparing with <= means gos[0] always
            // matches, so any enemy sets a target, and on a tie the later one wins.
            nearestdistance = Vector3.Distance(gos[0].transform.position, transform.position);
        }
        for (int i = 0; i < gos.Length; i++)
        {
            if (Vector3.Distance(gos[i].transform.position, transform.position) <= nearestdistance)
            {
                nearestdistance = Vector3.Distance(gos[i].transform.position, transform.position);
                movetome = gos[i].transform;

            }
            else
            {
            }

        }

        // With no enemies left the last target is kept; once it is destroyed, Unity's null check
        // fails and the object stops turning.
        if (movetome)
        {
            transform.LookAt(movetome);
        }

    }
    public void instantiate()
    {
    }
}
