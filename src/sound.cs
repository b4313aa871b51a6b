using UnityEngine;

/// <summary>
/// Keeps one instance alive across scene loads; any later copy destroys itself.
/// </summary>
public class sound : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}

    public void Awake()
    {
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
