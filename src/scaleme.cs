/*
 * Component whose Start and Update are empty, so attaching it has no effect.
 */
using UnityEngine;

public class scaleme : MonoBehaviour
{

	void Start ()
    {
	
	}
	

	void Update ()
    {
	
	}
}
