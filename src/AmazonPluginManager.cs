/// <summary>
/// The backend on Kindle devices: the Android backend with Amazon's Java class and Amazon's
/// Appstore pages.
/// </summary>
public class AmazonPluginManager : AndroidPluginManager
{
	protected override string JavaClassName
	{
		get { return "com.valvitix.pluginmanager.AmazonPluginManager"; }
	}

	protected override string StoreUrl
	{
		get { return "amzn://apps/android?p="; }
	}
}
