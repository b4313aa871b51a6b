/*
 * Projectile that, on spawn, scans Enemy-tagged objects, damages all within stopdistance at once
 * and targets the nearest. It then glides toward that target and destroys itself after three
 * seconds. If no enemy exists at spawn, nothing is damaged, no target is set and no timer starts.
 */
using UnityEngine;


public class speargone : MonoBehaviour
{

    public float stopdistance;
    public float attackpower;
    public Transform movetome;
    float nearestdistance;
    Transform target;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Enemy"))
        {
            // This first pick is only a seed; the loop below replaces it with the nearest enemy.
            movetome = GameObject.FindGameObjectWithTag("Enemy").transform;
            GameObject[] gos;
            gos = GameObject.FindGameObjectsWithTag("Enemy");
            nearestdistance = 10000f;
            for (int i = 0; i < gos.Length; i++)
            {
                if (Vector3.Distance(gos[i].transform.position, transform.position) < nearestdistance)
                {
                    nearestdistance = Vector3.Distance(gos[i].transform.position, transform.position);
                    movetome = gos[i].transform;

                }
                // Damage is dealt here, once at spawn, not when the projectile reaches its target.
                if (Vector3.Distance(gos[i].transform.position, transform.position) < stopdistance)
                {
                    // Every enemy within reach takes damage.
                    gos[i].GetComponent<moveto>().health -= attackpower;
                }

            }
            target = movetome;
            Destroy(gameObject, 3f);
        }
    }
   

	void Update ()
    {
        
        // Lerping by deltaTime * 5 covers about 8% of the remaining gap per frame at 60 fps, so
        // the projectile slows as it nears the target.
        if(movetome)
        transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime * 5f);
    }
}
