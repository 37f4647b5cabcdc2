/// <summary>
/// An interstitial network as the backend uses it: show an ad or the more-games screen, and hear how
/// it ended.
/// </summary>
public interface IAdsProvider
{
	event AdAction AdFailEvent;
	event AdAction EndOfAdEvent;
	event AdAction EndOfMoreGamesEvent;

	bool ShowAd();
	bool ShowMoreGames();
	bool IsAdShowed { get; }
}
