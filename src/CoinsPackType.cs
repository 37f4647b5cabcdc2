/// <summary>
/// The coin packs of the store, as ProductName lists them.
/// </summary>
public enum CoinsPackType
{
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4
}
