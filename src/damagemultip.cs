using UnityEngine;

/// <summary>
/// The Damage Multiplier sold on the upgrade screen, saved as "cooldownshriek"; every friendly hit
/// is scaled by it.
/// </summary>
public static class damagemultip
{
	public static float mydamage
	{
		get { return PlayerPrefs.GetFloat ("cooldownshriek"); }
	}
}
