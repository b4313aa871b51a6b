using UnityEngine;

/// <summary>
/// The gate's health: starts at the Wall Health bought on the upgrade screen, loses each enemy
/// hit, and at zero the battle is lost.
/// </summary>
public class gatehealth : MonoBehaviour
{
	public float health;

	void Start ()
	{
		health = PlayerPrefs.GetFloat ("wallhealth");
	}

	void Update ()
	{
		if (health <= 0)
		{
			GameObject.Find ("wavemanager").GetComponent<wavemanager> ().ifail = true;
		}
	}
}
