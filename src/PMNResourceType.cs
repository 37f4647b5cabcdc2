/// <summary>
/// Three resource kinds, texture, text_asset and mesh, with implicit values 0 to 2.
/// </summary>
public enum PMNResourceType
{
	texture,
	text_asset,
	mesh
}
