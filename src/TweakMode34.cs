/// <summary>
/// Serializable tweak mode choice, Basic 0 or Complex 1, for inspector fields.
/// </summary>
[System.Serializable]
public enum TweakMode34
{
	Basic = 0,
	Complex = 1,
}
