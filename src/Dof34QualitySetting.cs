/// <summary>
/// Serializable quality choice numbered from 1: background only, or both.
/// </summary>
[System.Serializable]
public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
