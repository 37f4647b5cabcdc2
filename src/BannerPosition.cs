/// <summary>
/// Where a banner sits on the screen.
/// </summary>
public enum BannerPosition
{
	bottom_center
}
