using UnityEngine;

/// <summary>
/// Logs the name of whatever the spear collides with.
/// </summary>
public class spearcollide : MonoBehaviour
{


	// Use this for initialization
	void Start ()
   {
	
	}
void OnCollisionEnter(Collision cl)
{
    print(cl.gameObject.name);
}

	// Update is called once per frame
	void Update ()
   {
	
	}
}
