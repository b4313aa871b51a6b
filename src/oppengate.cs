/*
 * When a Player- or Enemy-tagged collider enters the trigger, computes a rotation from the
 * entrant's rotation toward the qc value of the first gate's gatepos; gates must hold at least one
 * element with that component.
 */
using UnityEngine;

public class oppengate : MonoBehaviour
{

    public GameObject[] gates;
    Quaternion qc;

	void Start ()
    {
	
	}
	

	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider cl)
    {
        if(cl.gameObject.tag=="Enemy"|| cl.gameObject.tag=="Player")
        {
            Quaternion qa=Quaternion.RotateTowards(cl.transform.rotation, gates[0].GetComponent<gatepos>().qc, Time.deltaTime);
        }
    }
}
