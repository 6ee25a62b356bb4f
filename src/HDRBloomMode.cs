/// <summary>
/// Serializable HDR choice for bloom: Auto 0, On 1, Off 2.
/// </summary>
[System.Serializable]
public enum HDRBloomMode
{
	Auto = 0,
	On = 1,
	Off = 2,
}
