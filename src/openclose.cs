/*
 * Each frame, eases this object's rotation toward t1's rotation when open is set and toward t2's
 * otherwise; stopwall sets open.
 */
using UnityEngine;

public class openclose : MonoBehaviour
{


    public Transform t1;
    public Transform t2;
    public bool open;
    public int angle;
    Transform ts;
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
        Quaternion qan=t2.transform.rotation;

        if (open)       {
            qan=t1.transform.rotation;
        }
        else       {
            qan = t2.transform.rotation;
        }
        // Slerping by deltaTime each frame closes about that fraction of the remaining angle, so
        // the swing slows as it nears the end.
        transform.rotation = Quaternion.Slerp(transform.rotation, qan,Time.deltaTime);
	
	}
}
