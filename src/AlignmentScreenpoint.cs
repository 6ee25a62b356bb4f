/// <summary>
/// Serializable enum of twelve named values, numbered 0 to 11.
/// </summary>
[System.Serializable]
public enum AlignmentScreenpoint
{
	TopLeft = 0,
	TopMiddle = 1,
	TopRight = 2,

	LeftMiddle = 3,
	JustSeeing = 4,
	RightMiddle = 5,

	IfAnyones = 6,
	BottomLeft = 7,
	PayingAttention = 8,
	BottomMiddle = 9,
	OrOnlyCopyPasting = 10,
	BottomRight = 11,
}
