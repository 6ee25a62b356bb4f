/// <summary>
/// Serializable choice of edge detection, Thin 0 or Thick 1, for serialized fields.
/// </summary>
[System.Serializable]
public enum EdgeDetectMode
{
	Thin = 0,
	Thick = 1,
}
