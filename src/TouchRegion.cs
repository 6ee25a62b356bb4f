/// <summary>
/// Internal screen quadrants numbered implicitly from 0, with None last.
/// </summary>
[System.Serializable]
enum TouchRegion
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
	None,
}
