/// <summary>
/// A value type pairing two strings, id and name, for Facebook profile data.
/// </summary>
public struct PMFacebookInfo
{
	public string id;
	public string name;
}
