/// <summary>
/// Two serializable blend modes for shafts, Screen 0 and Add 1.
/// </summary>
[System.Serializable]
public enum ShaftsScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
