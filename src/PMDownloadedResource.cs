/// <summary>
/// Groups a resource's kind, tag, url string and an int tryCount in one value type.
/// </summary>
public struct PMDownloadedResource
{
	public PMNResourceType type;
	public string tag;
	public string url;
	public int tryCount;
}
