using UnityEngine;
/// <summary>
/// The time scope for the available leaderboards from Google Play.
/// </summary>
public enum LeaderboardTimeScope
{
	/// <summary>
	/// all is the first member and has the value 0, so it is the default scope.
	/// </summary>
	all,
	today,
	week
}
