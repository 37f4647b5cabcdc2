/*
 * Product names with implicit values; LENGTH, at 6, equals the count of members before it.
 */
using UnityEngine;


public enum ProductName
{
	UnlockAll,
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4,
	EasyMode,
	LENGTH
}
