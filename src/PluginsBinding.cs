using UnityEngine;

/// <summary>
/// The game's side of the plugin manager: readiness and store prices from PluginManager (a
/// ProductName is the in-app key), reward amounts from the remote parameters.
/// </summary>
public class PluginsBinding : MonoBehaviour
{
	private static PluginsBinding instance;

	public static PluginsBinding Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(PluginsBinding)) as PluginsBinding;
			}
			return instance;
		}
	}

	public static bool PluginManagerIsReady
	{
		get { return PluginManager.IsPluginManagerReady; }
	}

	public static int VideoVariantAmount
	{
		get { return GetRemoteAmount("VIDEO_VARIANT_AMOUNT"); }
	}

	public static int RateMeAmount
	{
		get { return GetRemoteAmount("RATE_ME_AMOUNT"); }
	}

	public static int FacebookAmount
	{
		get { return GetRemoteAmount("FACEBOOK_AMOUNT"); }
	}

	public static int TwitterAmount
	{
		get { return GetRemoteAmount("TWITTER_AMOUNT"); }
	}

	public static int MultiplayerAmount
	{
		get { return GetRemoteAmount("MULTIPLAYER_AMOUNT"); }
	}

	public string GetInappPriceWithoutSpecialCharacters(ProductName product)
	{
		return PluginManager.GetInappPriceWithoutSpecialCharacters(product.ToString());
	}

	/// <summary>
	/// A missing or unreadable parameter gives 0.
	/// </summary>
	static int GetRemoteAmount(string key)
	{
		int amount;
		int.TryParse(PluginManager.GetRemoteParameter(key), out amount);
		return amount;
	}
}
