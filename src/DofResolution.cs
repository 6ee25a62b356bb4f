[System.Serializable]
public enum DofResolution
{
	/// <summary>
	/// Resolution values run from 2 to 4, with High the lowest number.
	/// </summary>
	High = 2,
	Medium = 3,
	Low = 4,
}
