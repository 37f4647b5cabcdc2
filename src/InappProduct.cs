/// <summary>
/// An in-app product of the store; only the type of PluginManager.InappProductList.
/// </summary>
public class InappProduct
{
}
