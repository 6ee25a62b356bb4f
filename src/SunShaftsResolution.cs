/// <summary>
/// Serializable sun shaft resolutions, Low, Normal and High, 0 to 2.
/// </summary>
[System.Serializable]
public enum SunShaftsResolution
{
	Low = 0,
	Normal = 1,
	High = 2,
}
