/// <summary>
/// Internal steering direction, implicitly Left 0, Right 1, None 2.
/// </summary>
[System.Serializable]
enum SteeringDir
{
	Left,
	Right,
	None,
}
