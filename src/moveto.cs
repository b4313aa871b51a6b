/*
 * Drives one combat unit, either an enemy (isai) or a player-side unit, on a repeating tick that
 * finds the nearest foe by tag, strikes it when it is within stopdistance and otherwise walks
 * toward it with a NavMeshAgent. Enemies also turn on the gate-tagged object when it is nearer
 * than their foe or no foe exists, and lower its gatehealth. Health is a public field that other
 * units and projectiles lower; the tick sees it at or below zero, runs the death steps once,
 * reports wave or arena results to wavemanager, and destroys the object two seconds later. throwme
 * calls way directly after a hit, so a kill is handled without waiting for the next tick.
 */
using UnityEngine;

public class moveto : MonoBehaviour
{


    /// <summary>
    /// Horse units play the horsedeath sound instead of deadsound on death and hide their armor
    /// object.
    /// </summary>
    public bool ishorse;

    public string hitname;
    public bool isswordman;
		public GameObject firepre;
		/// <summary>
		/// Set by a throwme projectile whose asman is on; a unit with it set spawns firepre where
		/// it stands when it dies.
		/// </summary>
		public bool fire;
		/// <summary>
		/// Prefab that archers (isarrow) spawn at spearpos in place of dealing damage directly.
		/// </summary>
		public GameObject spear;
    public Transform spearpos;
    public bool isarrow;
    public bool isarena;//if this is the arena mode
    public string enemyname;//enemy name 
    public float gatedis;//gate distance
    public bool isspear;//for spearman

    /// <summary>
    /// Shared by all instances: every instance's Start sets it back to zero, and each enemy death
    /// adds one.
    /// </summary>
    public static int enemykilled;

    public Transform gate;//enemy gate
    public string walk;
    public bool isdead;//if this is the enemy and dead
    public string death;//death animation
    public float health;
    public float attackpower;
    /// <summary>
    /// Attack reach: a foe nearer than this is struck instead of approached.
    /// </summary>
    public float stopdistance;
    /// <summary>
    /// True while attacking; it keeps the agent halted for the rest of the tick.
    /// </summary>
    public bool stop;

    public bool isai;
    public Transform movetome;//which one to move to
    /// <summary>
    /// Reset to 10000 before each scan, so a foe farther than that is never picked.
    /// </summary>
    float nearestdistance;
    public string attack;
    public string run;
    //trail
    LineRenderer ln;

    public GameObject armor;
    public GameObject sharlata2;

    Ray rs;

    void Start()
    {
        // Attack power and gate reach are assigned here only for units with isspear; others keep
        // their inspector values. Enemies scale with the saved wave: a horse on wave 10 gets 5 +
        // 10 * 0.1 = 6.
        if (isspear)
        {
            if (isai)//if this is for enemy
            {
                if (enemyname == "horse")//is it horse  
                {
                    gatedis = 2f;
                    attackpower = 5f + (PlayerPrefs.GetInt("waveno") * 0.1f);
                } else if (enemyname == "spear")//spear man
                {
                    gatedis = 1f;
                    attackpower = 4f + (PlayerPrefs.GetInt("waveno") * 0.1f);
                } else
                {
                    gatedis = 4f;//is it swordman
                    attackpower = 3f + (PlayerPrefs.GetInt("waveno") * 0.1f);
                }
            } else
            {
                // Player units read attack power from saved values keyed by unit kind; any name
                // other than horse, spear or swordy takes the arrow value.
                if (enemyname == "horse")
                {
                    attackpower = PlayerPrefs.GetFloat("playerhorse");
                } else if (enemyname == "spear")
                {
                    gatedis = 0.3f;
                    attackpower = PlayerPrefs.GetFloat("playerspear");
                } else if (enemyname == "swordy")
                {
                    attackpower = PlayerPrefs.GetFloat("playersword");
                } else
                {
                    attackpower = PlayerPrefs.GetFloat("playerarrow");
                }
            }
        }


        enemykilled = 0;
        if (gameObject.tag != "watcher")//if this is not for the watch tower animations
        {
            InvokeRepeating("way", 0f, 1f);
        } else//if this is for watcher tower
        {
            // The interval is chosen once: with playerarrow at 6, the inner range picks a low
            // bound between 2 and 5, and the outer range picks a value from that bound up to 6.
            InvokeRepeating("way", 0f, Random.Range(Random.Range(2f, PlayerPrefs.GetFloat("playerarrow") - 1f), PlayerPrefs.GetFloat("playerarrow")));
        }



    }

    public void way()//moveto towards the enemy
    {

        // Dead units skip the whole tick, so the death steps below run only once.
        if (!isdead)
        {
            if (isai)//if this is for the enemy
            {
                // Enemies search for Player-tagged objects; player units, in the other branch,
                // search for Enemy-tagged ones.
                GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
                GameObject nearest = null;
                nearestdistance = 10000f;
                for (int i = 0; i < gos.Length; i++)
                {
                    // Only a new closest foe updates movetome, stop and the animation, so after
                    // the scan they follow the closest foe found.
                    if (Vector3.Distance(gos[i].transform.position, transform.position) < nearestdistance)
                    {
                        nearestdistance = Vector3.Distance(gos[i].transform.position, transform.position);
                        movetome = gos[i].transform;
                        // Only the nearest foe in reach is struck, once the scan is done.
                        if (Vector3.Distance(gos[i].transform.position, transform.position) < stopdistance)
                        {
                            nearest = gos[i];
                            if (isswordman)
                            {
                                GameObject.Find("swordsound1").GetComponent<AudioSource>().Play();
                            }
                            GetComponent<Animation>().Play(attack);
                            stop = true;
                            transform.LookAt(gos[i].transform);

                        } else
                        {
                            stop = false;
                            if (gameObject.tag != "watcher")
                            {
                                GetComponent<Animation>().Play(walk);

                            }
                        }
                    }

                }
                // Archers spawn the projectile at spearpos; others subtract attackpower from the
                // foe's moveto health, which that foe acts on in its own next tick.
                if (nearest)
                {
                    if (isarrow)
                    {
                        Instantiate(spear, spearpos.position, Quaternion.identity);
                    } else
                    {
                        nearest.GetComponent<moveto>().health -= attackpower;
                    }
                }

                // The gate wins when no foe exists or the gate is closer than the chosen foe; with
                // no foes movetome may still hold an old target, and with no gate the foe stays.
                if ((gos.Length < 1) || (GameObject.FindGameObjectWithTag("gate") && Vector3.Distance(transform.position, movetome.position) > Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("gate").transform.position)))
                {
                    if (GameObject.FindGameObjectWithTag("gate"))
                    {
                        movetome = GameObject.FindGameObjectWithTag("gate").transform;
                        // Within gatedis the unit halts and strikes the gate; archers only spawn
                        // projectiles, while others subtract attackpower from its gatehealth.
                        if (Vector3.Distance(movetome.position, transform.position) < gatedis)
                        {
                            if (isarrow)
                            {
                                Instantiate(spear, spearpos.position, Quaternion.identity);
                            }
                            if (isswordman)
                            {
                                GameObject.Find("swordsound1").GetComponent<AudioSource>().Play();
                            }
                            GetComponent<Animation>().Play(attack);
                            stop = true;
                            transform.LookAt(movetome);
                            if (!isarrow)
                            {
                                movetome.gameObject.GetComponent<gatehealth>().health -= attackpower;
                            }
                        } else
                        {
                            stop = false;
                        }
                    }
                }


                // A unit that has a target and is not attacking walks toward where that target is
                // now, refreshed each tick; otherwise the agent is halted and its destination
                // pinned to the current spot.
                if (movetome && !stop)
                {
                    GetComponent<Animation>().Play(walk);

                    GetComponent<UnityEngine.AI.NavMeshAgent>().Resume();
                    GetComponent<UnityEngine.AI.NavMeshAgent>().destination = movetome.position;
                } else
                {
                    GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
                    GetComponent<UnityEngine.AI.NavMeshAgent>().destination = transform.position;
                }
            } else
            {
                // Player units repeat the enemy scan against Enemy-tagged objects. A watcher's
                // stop is left unchanged when its foe is out of reach, and direct damage is
                // multiplied by damagemultip.mydamage.
                GameObject[] gos;
                gos = GameObject.FindGameObjectsWithTag("Enemy");
                GameObject nearest = null;
                nearestdistance = 10000f;
                for (int i = 0; i < gos.Length; i++)
                {
                    if (Vector3.Distance(gos[i].transform.position, transform.position) < nearestdistance)
                    {
                        nearestdistance = Vector3.Distance(gos[i].transform.position, transform.position);
                        movetome = gos[i].transform;
                        if (Vector3.Distance(gos[i].transform.position, transform.position) < stopdistance)
                        {
                            nearest = gos[i];
                            if (isswordman)
                            {
                                GameObject.Find("swordsound").GetComponent<AudioSource>().Play();
                            }
                            GetComponent<Animation>().Play(attack);
                            stop = true;
                            transform.LookAt(gos[i].transform);

                        } else
                        {
                            if (gameObject.tag != "watcher")
                            {
                                stop = false;
                                GetComponent<Animation>().Play(walk);


                            }
                        }
                    }

                }
                if (nearest)
                {
                    if (isarrow)
                    {
                        Instantiate(spear, spearpos.position, Quaternion.identity);
                    } else
                    {
                        nearest.GetComponent<moveto>().health -= attackpower * damagemultip.mydamage;
                    }
                }


                // Watchers never move, and spear units (isspear) leave their agent untouched here.
                if (movetome && !stop && gameObject.tag != "watcher")
                {

                    if (!isspear)
                    {
                        transform.LookAt(movetome);
                        GetComponent<UnityEngine.AI.NavMeshAgent>().Resume();
                        GetComponent<UnityEngine.AI.NavMeshAgent>().destination = movetome.position;
                    }
                } else
                {
                    if (!isspear)
                    {
                        GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
                        GetComponent<UnityEngine.AI.NavMeshAgent>().destination = transform.position;
					}
				}
                // With no enemies left, non-archers fall back to the idle animation.
                if (gos.Length == 0)
                {
                    if (!isarrow)
                    {
                        GetComponent<Animation>().Play("idle");
                    }
                }
            }
            if (health <= 0)//if the health is zero i.e dead
            {

            // firepre is spawned at this unit's position.
            if (fire) {
					print ("hi");
					Instantiate(firepre,transform.position,Quaternion.identity);
				}
				if (isai && (!isdead))//if this is for enemy
                {
                    enemykilled += 1;
                    if (enemykilled == PlayerPrefs.GetInt("enemyno"))
                    {
                        print("hi and hello");
                    }
                }
                // Outside arena mode, each enemy death counts toward wavemanager.tokill and sets
                // isresult once the total reaches it; in arena mode any enemy death sets isresult
                // at once, and a player unit's death sets ifail.
                if (isai)
                {
                    if (!isarena)
                    {
                        wavemanager.totalenemykilled += 1;
                        if (wavemanager.totalenemykilled >= wavemanager.tokill)
                        {
                            GameObject.Find("wavemanager").GetComponent<wavemanager>().isresult = true;

                        }
                    } else
                    {
                        GameObject.Find("wavemanager").GetComponent<wavemanager>().isresult = true;
                    }
                } else if (isarena)
                {
                    GameObject.Find("wavemanager").GetComponent<wavemanager>().ifail = true;
                }
                if (!isdead)
                {
                    if (ishorse)
                    {
                        GameObject.Find("horsedeath").GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GameObject.Find("deadsound").GetComponent<AudioSource>().Play();
                    }
                }
                if ((ishorse) && armor)
                {
                    armor.SetActive(false);
                }
                // Marking the unit dead before the delayed destroy stops later ticks and direct
                // way calls from repeating these steps.
                isdead = true;
                GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
                GetComponent<Animation>().Play(death);
                // Each killed enemy adds diamonds one second later and sets the merijaanchor flag
                // to 1.
                if (isai)
                {
                    Invoke("addenergy", 1f);
                    PlayerPrefs.SetInt("merijaanchor", 1);
                }


                // The object is removed two seconds after death, which leaves the death animation
                // time to play.
                Invoke("deathit", 2f);
            }
        }

    }

    void stopinvoke()//stop the trail
    {
        ln.enabled = false;

    }

    void deathit()//destoy the gameobject
    {
        Destroy(gameObject);
    }

    void addenergy()//add the diamonds
    {
        // Reads and rewrites the saved count, so 300 diamonds become 450.
        PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 150);
    }
    void OnCollisionEnter(Collision cl)
    {

    }
    void Update()
    {

    }
}
