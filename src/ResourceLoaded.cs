/// <summary>
/// A callback type that receives a resource kind and a tag string and returns nothing.
/// </summary>
public delegate void ResourceLoaded(PMResourceType type, string tag);
