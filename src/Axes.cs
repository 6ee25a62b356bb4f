/// <summary>
/// Picks mouse axes: both, X only or Y only, 0 to 2.
/// </summary>
[System.Serializable]
public enum Axes
{
	MouseXandY = 0,
	MouseX = 1,
	MouseY = 2,
}
