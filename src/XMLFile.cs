/// <summary>
/// A file name enum with one member, iospluginmanager, at value 0.
/// </summary>
public enum XMLFile
{
	iospluginmanager
}
