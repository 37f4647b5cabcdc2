/// <summary>
/// A screen place (pixels) for an interactive icon and the icon's width there (-1: the icon
/// object's own size). The id depends on the point only, so a place is found again without its size.
/// </summary>
public class PMInteractiveIconPlace
{
	public int x;
	public int y;
	public int size;

	public PMInteractiveIconPlace(int x, int y, int size)
	{
		this.x = x;
		this.y = y;
		this.size = size;
	}

	public int GetId()
	{
		return (this.x << 16) ^ this.y;
	}
}
