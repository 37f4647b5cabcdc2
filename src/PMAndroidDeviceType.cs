/// <summary>
/// Holds a single member, Unknown, with value 0.
/// </summary>
public enum PMAndroidDeviceType
{
	Unknown
}
