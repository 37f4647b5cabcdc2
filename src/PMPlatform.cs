/// <summary>
/// Five platform identifiers with implicit values, from ios at 0 to amazon at 4.
/// </summary>
public enum PMPlatform
{
	ios,
	editor,
	wp8,
	android,
	amazon
}
