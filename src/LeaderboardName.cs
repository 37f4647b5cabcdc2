/*
 * Lists three leaderboards with fixed values 0 to 2: total, easy and normal.
 */
using UnityEngine;

public enum LeaderboardName
{
	TotalLeaderboard = 0,
	EasyLeaderboard = 1,
	NormalLeaderboard = 2
}
