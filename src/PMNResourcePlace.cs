/// <summary>
/// Three resource place kinds, unity_resource, normal_file and url, numbered 0 to 2.
/// </summary>
public enum PMNResourcePlace
{
	unity_resource,
	normal_file,
	url
}
