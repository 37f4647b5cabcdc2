using UnityEngine;

/// <summary>
/// Enumeration for functionality methods which we use to send a bool array for disabling functionality in iOS
/// </summary>
public enum PMFunctionality
{
	/// <summary>
	/// The order of the members sets each value, and IsFunctionalityEnable takes one of them as its
	/// argument.
	/// </summary>
	banners,
	interestitials,
	videos,
	more_games,
	offer_walls,
	interactive_icons,
	game_center,
	cash_play
}
