/// <summary>
/// The game's named ad places; PluginManager.ShowAdWithVariant sends the name upper-cased.
/// </summary>
public enum AdVariant
{
	GameOver
}
