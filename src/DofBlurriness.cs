/// <summary>
/// Serializable blur levels with values 1, 2 and 4, not consecutive.
/// </summary>
[System.Serializable]
public enum DofBlurriness
{
	Low = 1,
	High = 2,
	VeryHigh = 4,
}
