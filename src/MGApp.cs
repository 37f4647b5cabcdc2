using System;

/// <summary>
/// An app of the more-games list: its store id, the name shown and the tag of its icon in
/// PMNewResourceManager.
/// </summary>
[Serializable]
public class MGApp
{
	public string Appid;
	public string Name;
	public string Tag;
}
