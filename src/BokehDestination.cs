/// <summary>
/// BackgroundAndForeground is 3, the sum of Background 1 and Foreground 2.
/// </summary>
[System.Serializable]
public enum BokehDestination
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}
