/// <summary>
/// Serializable lens flare styles: Ghosting, Anamorphic or Combined, 0 to 2.
/// </summary>
[System.Serializable]
public enum LensflareStyle34
{
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
