/// <summary>
/// Three ordered quality levels, with Low as zero, so a default-initialised WaterQuality is Low.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0,
}
