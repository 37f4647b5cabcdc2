using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Textures the kit has loaded, kept by resource type and tag (the bubble icons are PMResourceType.bubbles).
/// </summary>
public static class PMResourcesManager
{
	private static Dictionary<string, Texture2D> resources = new Dictionary<string, Texture2D>();

	public static bool HaveResource(PMResourceType type, string tag)
	{
		return GetResource(type, tag) != null;
	}

	public static Texture2D GetResource(PMResourceType type, string tag)
	{
		Texture2D tex;
		resources.TryGetValue(type + "/" + tag, out tex);
		return tex;
	}

	/// <summary>
	/// Loads the texture at the Resources path under the tag; false when there is none.
	/// </summary>
	public static bool TryLoadResourceFromPath(PMResourceType type, string tag, string resourcesPath)
	{
		Texture2D tex = Resources.Load(resourcesPath) as Texture2D;
		if (tex == null)
		{
			if (Logger.DEBUG) Logger.Log("PMResourcesManager: no resource at " + resourcesPath);
			return false;
		}
		resources[type + "/" + tag] = tex;
		return true;
	}
}
