/*
 * Patrols between cube1 and cube2, moving 0.01 units per frame toward the current target. It
 * switches to the other cube once within 2 units of either cube and always faces its target.
 */
using UnityEngine;

public class movetowardstarget:MonoBehaviour
{
    public Transform cube1;
    public Transform cube2;
    Transform target;
		
	void Start ()
    {
        target = cube1;
        transform.position = Vector3.MoveTowards(transform.position, target.position, 0.01f);
    }
	

	void Update ()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.position, 0.01f);
        if (Vector3.Distance(transform.position, cube1.position) < 2f)
        {
            target = cube2;
        }
        if (Vector3.Distance(transform.position, cube2.position) < 2f)
        {
            target = cube1;
        }
        transform.LookAt(target);
    }
}
