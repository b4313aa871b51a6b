/*
 * Arrow-style projectile. On spawn it plays the bow sound and aims at the nearest Enemy-tagged
 * object, or Player-tagged if isenemy; an enemy shot with no players aims at the meter-tagged
 * object instead. Each frame it flies along its forward axis at 10 units. Within 1.5 units of a
 * target with moveto it subtracts damage, can set the target burning, calls the target's way so a
 * kill is handled at once, and destroys itself.
 */
using UnityEngine;

public class throwme : MonoBehaviour
{
    public bool destroyme;
    public float damage;
    public bool asman;
    public Transform target1;
    public bool isenemy;
    float nearestdistance;
    Transform movetome;
    GameObject[] foes;

    void Start()
    {
        GameObject.Find("bowthrow").GetComponent<AudioSource>().Play();//bow sound play

        GetComponent<Rigidbody>().isKinematic = true;
        if (destroyme)
        {
            // With destroyme set, the projectile vanishes after half a second whether or not it
            // hits.
            Destroy(gameObject, 0.5f);
        }
        if (!isenemy)
        {
            foes = GameObject.FindGameObjectsWithTag("Enemy");
        }
        else
        {
            foes = GameObject.FindGameObjectsWithTag("Player");

        }
        if (foes.Length > 0)
        {
            nearestdistance = Vector3.Distance(foes[0].transform.position, transform.position);

            movetome = foes[0].transform;
        }
        else if(isenemy)
        {
            movetome = GameObject.FindGameObjectWithTag("meter").transform;
        }
        for (int i = 0; i < foes.Length; i++)
        {
            if (Vector3.Distance(foes[i].transform.position, transform.position) < nearestdistance)
            {
                nearestdistance = Vector3.Distance(foes[i].transform.position, transform.position);
                movetome = foes[i].transform;
            }

        }
        GetComponent<Rigidbody>().isKinematic = false;
        target1 = movetome;
        // The heading is set once here; flight stays straight along it, while the hit check below
        // follows the target's current position.
        transform.LookAt(target1);

    }
    void OnCollisionEnter(Collision cl)
    {
    }
    public void instantiate()
    {
    }
    void Update()
    {
        // Velocity is in units a second, so the speed is the same at any frame rate.
        GetComponent<Rigidbody>().velocity = transform.forward * 10f;

        // Only the chosen target can be hit, and only if it carries moveto.
        if (target1 && Vector3.Distance(transform.position, target1.position) < 1.5f && (target1.GetComponent<moveto>()))
        {
            target1.GetComponent<moveto>().health -= damage;
         if (asman)
            {
                // A target hit by an asman projectile spawns its fire prefab when it dies.
                target1.GetComponent<moveto>().fire = true;
            }
            target1.GetComponent<moveto>().way();
            Destroy(gameObject);
        }
    }
    public void throwit()
    {
    }
}
