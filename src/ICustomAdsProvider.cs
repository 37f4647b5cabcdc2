/// <summary>
/// A network that prepares custom ads by tag (the bubble ads); BubblesManager asks it before each bubble and spawns
/// the bubble when the prepare ends.
/// </summary>
public interface ICustomAdsProvider
{
	event AdActionString CompletePrepareCustomAdEvent;
	event AdActionString FailPrepareCustomAdEvent;

	bool HavePreparedCustomAd(string tag);
	void PrepareCustomAd(string tag);
}
