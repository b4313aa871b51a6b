/*
 * Holds one public integer, value; Start and Update are empty.
 */
using UnityEngine;

public class myvalue : MonoBehaviour
{
    public int value;

	void Start () {
	
	}
	
	void Update () {
	
	}
}
