using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Resources by tag, loaded from Unity's Resources or downloaded. A download is kept in a file, so
/// later runs read the file unless a fresh download is forced. Lives on a hidden object that runs
/// the downloads.
/// </summary>
public class PMNewResourceManager : MonoBehaviour
{
	private const int MaxTryCount = 3;

	private static PMNewResourceManager instance;

	private Dictionary<string, Object> resources = new Dictionary<string, Object>();
	private HashSet<string> downloading = new HashSet<string>();

	private static PMNewResourceManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("PMNewResourceManager", typeof(PMNewResourceManager));
				DontDestroyOnLoad(go);
				instance = go.GetComponent<PMNewResourceManager>();
			}
			return instance;
		}
	}

	public static bool IsReourceExist(string tag)
	{
		Object resource;
		return TryGetLoadedResource(tag, out resource);
	}

	public static bool TryGetLoadedResource(string tag, out Object resource)
	{
		return Instance.resources.TryGetValue(tag, out resource) && resource != null;
	}

	public static void AddResourceFromUnity(PMNResourceType type, string tag, string resourcesPath)
	{
		Object resource = Resources.Load(resourcesPath);
		if (resource != null)
		{
			Instance.resources[tag] = resource;
		}
		else if (Logger.DEBUG) Logger.Log("PMNewResourceManager no resource " + resourcesPath + " for " + tag);
	}

	/// <summary>
	/// Loads the kept file of the tag, or downloads the url (forceDownload: always). A tag being
	/// downloaded is left alone.
	/// </summary>
	public static void AddResourceFromInternet(PMNResourceType type, string tag, string url, bool forceDownload)
	{
		PMNewResourceManager manager = Instance;
		if (manager.downloading.Contains(tag))
		{
			return;
		}
		PMDownloadedResource resource = new PMDownloadedResource();
		resource.type = type;
		resource.tag = tag;
		resource.url = url;
		PMNResourcePlace place = PMNResourcePlace.url;
		if (!forceDownload && File.Exists(FilePath(tag)))
		{
			resource.url = "file://" + FilePath(tag);
			place = PMNResourcePlace.normal_file;
		}
		manager.downloading.Add(tag);
		manager.StartCoroutine(manager.Download(resource, place));
	}

	private static string FilePath(string tag)
	{
		return Path.Combine(Path.Combine(Application.persistentDataPath, "PMNResources"), tag);
	}

	private IEnumerator Download(PMDownloadedResource resource, PMNResourcePlace place)
	{
		while (resource.tryCount < MaxTryCount)
		{
			resource.tryCount++;
			WWW www = new WWW(resource.url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				if (place == PMNResourcePlace.url)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(FilePath(resource.tag)));
					File.WriteAllBytes(FilePath(resource.tag), www.bytes);
				}
				this.resources[resource.tag] = www.texture;
				break;
			}
			if (Logger.DEBUG) Logger.Log("PMNewResourceManager download " + resource.tryCount + " of " + resource.url + " failed: " + www.error);
		}
		this.downloading.Remove(resource.tag);
	}
}
