using UnityEngine;

/// <summary>
/// Holds the rotation a gate turns towards when it opens.
/// </summary>
public class gatepos : MonoBehaviour
{
	public Quaternion qc;
}
