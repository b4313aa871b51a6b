using UnityEngine;

public class lookme : MonoBehaviour {
	public static Transform  target ;
	public Transform target1 ;
	// Use this for initialization
	void Start () {
		target = target1;
	}
	
	// Update is called once per frame
	void Update () {
		// The direction points away from the target, and y is zeroed so the object turns only
		// about the vertical axis.
		Vector3 dir = transform.position- target.position ;
		dir.y = 0;

		Quaternion rotate = Quaternion.LookRotation (dir);
		// Eases toward the goal at a rate of 5 per second instead of snapping.
		transform.rotation = Quaternion.Slerp (transform.rotation, rotate, Time.deltaTime*5f);
		
	
	}
}
