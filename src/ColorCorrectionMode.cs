/// <summary>
/// Serializable choice between Simple and Advanced color correction, 0 and 1.
/// </summary>
[System.Serializable]
public enum ColorCorrectionMode
{
	Simple = 0,
	Advanced = 1,
}
