/// <summary>
/// Bundles push text, additional data, a when string and the isAMPWF flag.
/// </summary>
public struct PMPush
{
	public string text;
	public string additionalData;
	public string when;
	public bool isAMPWF;
}
