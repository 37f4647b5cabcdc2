/*
 * Manages on-screen icon slots, each keyed by an id built from an x, y place, and fills them with
 * app ids taken from a priority-ordered queue. Initialize creates the shared collections and loads
 * a CSV list, either the cached remote copy or a built-in resource; parsing registers each app's
 * texture with PMNewResourceManager and, for remote lists, rebuilds the queue. RegisterIconPlace
 * adds slots and, once a remote list has been parsed, shows an app in them. When an icon hides,
 * its app id goes back to the queue and a free slot is refilled, while a failed app id goes to a
 * time-stamped problematic queue instead. Hidden icon objects are pooled for reuse by
 * GetInteractiveIconObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ValvitixExtension;
using UnityEngine;

public class PMInteractiveIconsManager : MonoBehaviour
{
	/// <summary>
	/// Raised with the slot's x and y each time an icon reports that it was shown.
	/// </summary>
	public event AdAction<int, int> InteractiveIconWasShowEvent;

	public event AdAction<int, int> InteractiveIconWasHideEvent;

	/// <summary>
	/// id is a key into icons and is forwarded to listeners as that slot's coordinates.
	/// </summary>
	private void OnInteractiveIconWasShow(int id)
	{
		if (this.InteractiveIconWasShowEvent != null)
		{
			this.InteractiveIconWasShowEvent(this.icons[id].X, this.icons[id].Y);
		}
	}

	private void OnInteractiveIconWasHide(int x, int y)
	{
		if (this.InteractiveIconWasHideEvent != null)
		{
			this.InteractiveIconWasHideEvent(x, y);
		}
	}

	public Camera PMCamera
	{
		get
		{
			return this.pmCamera;
		}
	}

	/// <summary>
	/// Follows PluginManager's enable and disable touches events and starts as true.
	/// </summary>
	public bool TouchesOn
	{
		get
		{
			return this.touchesOn;
		}
	}

	public void Initialize(Transform parent)
	{
		this.Initialize(parent, "InteractiveIcons", "InteractiveIcons");
	}

	/// <summary>
	/// Reparents only when parent is given, then finds the camera, makes sure a drag observer
	/// exists, loads the icon prefab and finally loads the list, so the collections exist before
	/// any parse fills them.
	/// </summary>
	public void Initialize(Transform parent, string resourcesPath, string iconList)
	{
		if (parent != null)
		{
			base.transform.parent = parent;
		}
		// These handlers are anonymous, so each call to Initialize adds another pair.
		PluginManager.EnableAllTouchesEvent += delegate()
		{
			this.touchesOn = true;
		};
		PluginManager.DisableAllTouchesEvent += delegate()
		{
			this.touchesOn = false;
		};
		this.icons = new Dictionary<int, PMInteractiveIcon>();
		this.usedIcons = new HashSet<int>();
		this.unregisteredIcons = new HashSet<int>();
		this.appIdsByPriority = new List<string>();
		this.appIds = new List<string>();
		this.appIdsPriority = new Dictionary<string, int>();
		this.listedAppIds = new HashSet<string>();
		this.shownAppIds = new HashSet<string>();
		this.problematicAppIds = new Queue<KeyValuePair<float, string>>();
		Camera[] allCameras = Camera.allCameras;
		Camera camera = null;
		// If several cameras share this name, the last one in the array is kept.
		for (int i = 0; i != allCameras.Length; i++)
		{
			if (allCameras[i].name == "ValvitixCamera")
			{
				camera = allCameras[i];
			}
		}
		this.pmCamera = camera;
		if (this.pmCamera != null)
		{
			// The size follows the screen height: a 2048-pixel-high screen gives 2048 / 1536 * 100
			// = 133.3, and a 768-pixel-high small screen gives exactly 100.
			if (Screen.height > 1500 || Screen.width > 1500)
			{
				this.pmCamera.orthographicSize = (float)Screen.height / 1536f * 100f;
			}
			else
			{
				this.pmCamera.orthographicSize = (float)Screen.height / 768f * 100f;
			}
		}
		if (this.pmCamera == null && Logger.DEBUG)
		{
			Logger.Log("ValvitixCamera is NULL, so sorry master");
		}
		// Only one observer is created for the scene; an existing one keeps its own camera and
		// mask. int.MinValue sets only bit 31, so the mask selects layer 31.
		UnityEngine.Object existingObserver = UnityEngine.Object.FindObjectOfType(typeof(DragObserverPMGUI));
		if (existingObserver == null)
		{
			GameObject observerObject = new GameObject("DragObserverPMGUI", typeof(DragObserverPMGUI));
			observerObject.transform.parent = base.transform.parent;
			DragObserverPMGUI dragObserverPMGUI = (DragObserverPMGUI)observerObject.GetComponent(typeof(DragObserverPMGUI));
			dragObserverPMGUI.Cam = this.pmCamera;
			dragObserverPMGUI.LayerMask = int.MinValue;
		}
		this.interactiveIconPrefab = (GameObject)Resources.Load("PluginManager/InteractiveIcons/InteractiveIcon");
		Debug.Log("VNS: " + this.interactiveIconPrefab);
		if (this.interactiveIconPrefab == null)
		{
			Debug.Log("VOLOLOLO");
		}
		// A cached remote list takes the place of the built-in list while its file exists.
		if (PlayerPrefs.GetString("PM_INTERACTIVE_ICONS_FILE", string.Empty) != string.Empty)
		{
			string savedFilePath = PlayerPrefs.GetString("PM_INTERACTIVE_ICONS_FILE");
			if (File.Exists(savedFilePath))
			{
				this.LoadRemoteIconsList("file://" + savedFilePath);
			}
			else
			{
				this.LoadIconsList(resourcesPath, iconList);
			}
		}
		else
		{
			this.LoadIconsList(resourcesPath, iconList);
		}
	}

	/// <summary>
	/// Pops ids until one has a loaded "PMII_" texture and is not installed; each rejected id is
	/// queued as problematic with the current time. When the queue runs dry it returns false,
	/// leaving iconAppId as the last rejected id.
	/// </summary>
	private bool GetNextIconAppId(out string iconAppId)
	{
		iconAppId = string.Empty;
		if (this.appIds.Count <= 0)
		{
			return false;
		}
		if (this.helpList == null)
		{
			this.helpList = new List<string>();
		}
		this.helpList.Clear();
		iconAppId = this.GetFromQueue();
		while (!PMNewResourceManager.IsReourceExist("PMII_" + iconAppId) || PluginManager.AppIsInstalled(iconAppId))
		{
			this.problematicAppIds.Enqueue(new KeyValuePair<float, string>(Time.realtimeSinceStartup, iconAppId));
			if (this.appIds.Count <= 0)
			{
				if (Logger.DEBUG)
				{
					Debug.Log("PMIIM NO APPID=" + iconAppId);
				}
				return false;
			}
			iconAppId = this.GetFromQueue();
		}
		if (Logger.DEBUG)
		{
			Debug.Log("PMIIM YES APPID=" + iconAppId);
		}
		return true;
	}

	/// <summary>
	/// Parses with fromUnity true, which registers textures and priorities but never fills appIds
	/// or sets haveConfig, so nothing is shown from this list alone.
	/// </summary>
	private void LoadIconsList(string resourcesPath, string iconList)
	{
		Debug.LogWarning("InteractiveIconsManager FOR NOW LOAD ONLY ICONS FROM RESOURCES, BUT THIS NEED TO CHANGE");
		TextAsset textAsset = (TextAsset)Resources.Load(resourcesPath + "/" + iconList);
		if (textAsset != null)
		{
			this.ParseInteractiveIconsCSV(textAsset.text, true);
		}
	}

	/// <summary>
	/// The limit is read right away rather than after the download, an unparsable value keeps the
	/// previous limit, and it only restricts later RegisterIconPlace calls.
	/// </summary>
	public void LoadRemoteIconsList(string iconList)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveIconsMaanger LoadRemoteIconsList: " + iconList);
		}
		base.StartCoroutine(this.GetIconsList(iconList));
		if (PluginManager.GetRemoteParameter("PM_INTERACTIVE_ICONS_LIMIT") != string.Empty)
		{
			int limit = -1;
			if (int.TryParse(PluginManager.GetRemoteParameter("PM_INTERACTIVE_ICONS_LIMIT"), out limit))
			{
				this.limitOfInteractiveIcons = limit;
			}
		}
	}

	private IEnumerator GetIconsList(string iconList)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveIconsMaanger GetIconsList: " + iconList);
		}
		WWW www = new WWW(iconList);
		yield return www;
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			this.ParseInteractiveIconsCSV(www.text, false);
			// Only plain "http:/" lists are saved: that prefix is replaced by the XML directory,
			// so the rest of the URL becomes a path beneath it, and the stored path makes the next
			// Initialize load it from disk.
			if (iconList.StartsWith("http:/") && PluginManager.IsFunctionalityEnable(PMFunctionality.interactive_icons))
			{
				string filePath = XmlLoader.GetXmlDirectoryPath();
				filePath = iconList.Replace("http:/", filePath);
				FileInfo fi = new FileInfo(filePath);
				if (!fi.Directory.Exists)
				{
					Directory.CreateDirectory(fi.Directory.FullName);
				}
				File.WriteAllText(filePath, www.text);
				PlayerPrefs.SetString("PM_INTERACTIVE_ICONS_FILE", filePath);
			}
		}
		else
		{
			Debug.LogWarning("WARNING problem with connections to get interactive icons list from: " + iconList);
		}
		yield break;
	}

	/// <summary>
	/// Each row is split on commas outside double quotes into five fields, used as app id, small
	/// texture, big texture, version and priority. A field is stored only when a comma ends it, so
	/// a row needs a comma after its fifth field to be accepted.
	/// </summary>
	private void ParseInteractiveIconsCSV(string csv, bool fromUnity)
	{
		// Only the ordered list is reset here; priorities from earlier parses stay in
		// appIdsPriority.
		this.appIdsByPriority.Clear();
		string[] lines = csv.SplitWithoutEmpty('\n');
		// Quote state is declared outside the row loop, so it carries over from one line to the
		// next.
		bool insideQuotes = false;
		bool bigScreen = false;
		if (Screen.width > 1500 || Screen.height > 1500)
		{
			bigScreen = true;
		}
		// The array is reused across rows and cleared for each, so the null check below rejects a
		// short row.
		string[] fields = new string[5];
		HashSet<string> parsedAppIds = new HashSet<string>();
		for (int i = 0; i != lines.Length; i++)
		{
			int fieldStart = 0;
			int fieldLength = 0;
			int fieldIndex = 0;
			Array.Clear(fields, 0, fields.Length);
			for (int j = 0; j != lines[i].Length; j++)
			{
				if (lines[i][j] == ',' && !insideQuotes)
				{
					fieldLength = j - fieldStart;
					// Drops the surrounding quotes: for "ab" followed by a comma at index 4,
					// length 4 becomes start 1, length 2, giving ab.
					if (lines[i][fieldStart] == '"')
					{
						fieldStart++;
						fieldLength -= 2;
					}
					// A field whose bounds fall outside the line is stored as an empty string
					// instead.
					if (fieldStart >= 0 && fieldLength < lines[i].Length - fieldStart && fieldStart < lines[i].Length)
					{
						fields[fieldIndex] = lines[i].Substring(fieldStart, fieldLength);
					}
					else
					{
						fields[fieldIndex] = string.Empty;
					}
					fieldIndex++;
					if (fieldIndex >= fields.Length)
					{
						break;
					}
					fieldStart = j + 1;
				}
				else if (lines[i][j] == '"')
				{
					if (insideQuotes)
					{
						insideQuotes = false;
					}
					else
					{
						insideQuotes = true;
					}
				}
			}
			if (fields[0] != null && fields[1] != null && fields[2] != null && fields[3] != null && fields[4] != null)
			{
				// A built-in texture is added only if not yet loaded, and its version is reset to
				// 0, so any remote row with a higher version triggers a fresh download.
				if (fromUnity)
				{
					if (!PMNewResourceManager.IsReourceExist("PMII_" + fields[0]))
					{
						PMNewResourceManager.AddResourceFromUnity(PMNResourceType.texture, "PMII_" + fields[0], (!bigScreen) ? fields[1] : fields[2]);
						PlayerPrefs.SetInt("PMII_" + fields[0] + "_V", 0);
					}
				}
				else
				{
					int version = 0;
					if (!int.TryParse(fields[3], out version))
					{
						version = 0;
					}
					// The default is the row's own version, so an app never seen before compares
					// equal and only gets loaded if missing. A stored 0 against a row version of 2
					// takes the first branch and downloads with the true flag.
					if (PlayerPrefs.GetInt("PMII_" + fields[0] + "_V", version) < version)
					{
						PMNewResourceManager.AddResourceFromInternet(PMNResourceType.texture, "PMII_" + fields[0], (!bigScreen) ? fields[1] : fields[2], true);
					}
					else if (!PMNewResourceManager.IsReourceExist("PMII_" + fields[0]))
					{
						PMNewResourceManager.AddResourceFromInternet(PMNResourceType.texture, "PMII_" + fields[0], (!bigScreen) ? fields[1] : fields[2], false);
					}
					PlayerPrefs.SetInt("PMII_" + fields[0] + "_V", version);
				}
				int priority = 0;
				if (!int.TryParse(fields[4], out priority))
				{
					priority = 0;
				}
				// A repeated app id updates its priority, but its place in the ordered list was
				// fixed by its first row.
				if (this.appIdsPriority.ContainsKey(fields[0]))
				{
					this.appIdsPriority[fields[0]] = priority;
				}
				else
				{
					this.appIdsPriority.Add(fields[0], priority);
				}
				if (!parsedAppIds.Contains(fields[0]))
				{
					parsedAppIds.Add(fields[0]);
					this.PutToQueueByPriority(fields[0]);
				}
			}
		}
		// Only a remote list replaces listedAppIds and rebuilds the queue; the first one also sets
		// haveConfig and tries to fill every registered slot.
		if (!fromUnity)
		{
			this.listedAppIds = parsedAppIds;
			this.RefreshQueue();
			if (!this.haveConfig)
			{
				this.haveConfig = true;
				this.ShowIconsAgain();
			}
		}
	}

	/// <summary>
	/// Counts queued ids that are not installed; ids currently on screen are not in appIds and so
	/// are not counted.
	/// </summary>
	public int GetAvaileableIconsCount()
	{
		if (this.appIds == null)
		{
			return 0;
		}
		int count = 0;
		for (int i = 0; i != this.appIds.Count; i++)
		{
			if (!PluginManager.AppIsInstalled(this.appIds[i]))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the first key not in usedIcons in dictionary order, which is not position order, or
	/// -1 when every slot is in use or none exist.
	/// </summary>
	private int GetNextAvaileableIcon()
	{
		if (this.usedIcons.Count >= this.icons.Count || this.icons.Count <= 0)
		{
			if (Logger.DEBUG)
			{
				Logger.Log("PMInteractiveManager: GetNextAvaileableIcon usedIcons.Count=" + this.usedIcons.Count + " icons.Count=" + this.icons.Count);
			}
			return -1;
		}
		foreach (int iconId in this.icons.Keys)
		{
			if (!this.usedIcons.Contains(iconId))
			{
				if (Logger.DEBUG)
				{
					Logger.Log("PMInteractiveManager: GetNextAvaileableIcon There is icon and this icon is " + iconId);
				}
				return iconId;
			}
		}
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager: GetNextAvaileableIcon after WHILE");
		}
		return -1;
	}

	/// <summary>
	/// The failed app id goes to the problematic queue rather than back to the queue. Starting from
	/// -1, failures bring the counter to 0, 1 and 2 with a retry each; the fourth failure in a row
	/// reaches 3 and stops retrying.
	/// </summary>
	private void ShowIconFail(GameObjectAnimationPMGUI goa, int iconId)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager: ShowIconFail");
		}
		this.Hide(goa, iconId, true);
		this.failCounter++;
		if (this.failCounter < 3)
		{
			Debug.Log("FAIL COUNTER IS " + this.failCounter);
			int nextAvaileableIcon = this.GetNextAvaileableIcon();
			if (nextAvaileableIcon != -1)
			{
				this.ShowIcon(this.icons[nextAvaileableIcon]);
			}
		}
	}

	/// <summary>
	/// Hiding is deferred to the end of the frame; the coroutine checks usedIcons again, so a slot
	/// freed meanwhile is left alone.
	/// </summary>
	private void IconClicked(int iconId)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager: IconClicked");
		}
		base.StartCoroutine(this.WaitAfterClick(iconId));
	}

	/// <summary>
	/// A normal hide returns the app id to the queue and resets the fail counter, then refills one
	/// free slot, which need not be the slot just hidden.
	/// </summary>
	private void IconHide(GameObjectAnimationPMGUI goa, int iconId)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager: IconHide");
		}
		this.OnInteractiveIconWasHide(this.icons[iconId].X, this.icons[iconId].Y);
		this.Hide(goa, iconId, false);
		this.failCounter = -1;
		int nextAvaileableIcon = this.GetNextAvaileableIcon();
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager: IconHide with NEXT ICON=" + nextAvaileableIcon);
		}
		if (nextAvaileableIcon != -1)
		{
			this.ShowIcon(this.icons[nextAvaileableIcon]);
		}
	}

	private void Hide(GameObjectAnimationPMGUI goa, int iconId)
	{
		this.Hide(goa, iconId, false);
	}

	/// <summary>
	/// In a normal hide, PutToQueue drops ids no longer in listedAppIds. A slot marked by an
	/// unregister call loses its handlers and is removed here, and removing the last slot rebuilds
	/// the queue. The hidden object is deactivated and pooled.
	/// </summary>
	private void Hide(GameObjectAnimationPMGUI goa, int iconId, bool isIconFail)
	{
		if (!isIconFail)
		{
			this.PutToQueue(this.icons[iconId].Appid);
		}
		else
		{
			this.problematicAppIds.Enqueue(new KeyValuePair<float, string>(Time.realtimeSinceStartup, this.icons[iconId].Appid));
		}
		if (this.shownAppIds.Contains(this.icons[iconId].Appid))
		{
			this.shownAppIds.Remove(this.icons[iconId].Appid);
		}
		if (this.usedIcons.Contains(iconId))
		{
			this.usedIcons.Remove(iconId);
		}
		if (this.unregisteredIcons.Contains(iconId))
		{
			this.icons[iconId].IconClikedEvent -= new PMActionInt(this.IconClicked);
			this.icons[iconId].IconHideEvent -= new PMAction<GameObjectAnimationPMGUI, int>(this.IconHide);
			this.icons[iconId].ShowIconFailEvent -= new PMAction<GameObjectAnimationPMGUI, int>(this.ShowIconFail);
			this.icons[iconId].IconShowEvent -= new PMActionInt(this.OnInteractiveIconWasShow);
			this.unregisteredIcons.Remove(iconId);
			this.icons.Remove(iconId);
			if (this.icons.Count == 0)
			{
				this.RefreshQueueAfterHidingPanel();
			}
		}
		if (goa != null)
		{
			goa.gameObject.SetActiveRecursively(false);
			if (this.interactiveIconObjects == null)
			{
				this.interactiveIconObjects = new List<GameObjectAnimationPMGUI>();
			}
			this.interactiveIconObjects.Add(goa);
		}
	}

	/// <summary>
	/// usedIcons is checked only after the wait, because the slot may have been hidden during that
	/// frame.
	/// </summary>
	private IEnumerator WaitAfterClick(int iconId)
	{
		yield return new WaitForEndOfFrame();
		if (this.usedIcons.Contains(iconId))
		{
			this.HideIcon(this.icons[iconId], 0.35f);
		}
		yield break;
	}

	/// <summary>
	/// Reuses pooled objects from the front of the list; when the pool is empty, a new instance of
	/// the prefab loaded by Initialize is created under this manager.
	/// </summary>
	public GameObjectAnimationPMGUI GetInteractiveIconObject()
	{
		if (this.interactiveIconObjects == null || this.interactiveIconObjects.Count <= 0)
		{
			string orientation = (!(PluginManager.GetLocalParameter("isLandscape").ToUpper() == "TRUE")) ? "Portrait" : "Landscape";
			Debug.Log("VNS: Try Instantiate " + this.interactiveIconPrefab);
			GameObjectAnimationPMGUI iconObject = ((GameObject)UnityEngine.Object.Instantiate(this.interactiveIconPrefab)).GetComponent<GameObjectAnimationPMGUI>();
			iconObject.gameObject.SetActiveRecursively(true);
			iconObject.transform.parent = base.transform;
			return iconObject;
		}
		GameObjectAnimationPMGUI result = this.interactiveIconObjects[0];
		this.interactiveIconObjects.RemoveAt(0);
		result.gameObject.SetActiveRecursively(true);
		if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveManager GetInteractiveIconObject " + result);
		}
		return result;
	}

	/// <summary>
	/// Lets the public register and unregister calls run before Initialize without null
	/// collections.
	/// </summary>
	private void CheckThatEverythingExist()
	{
		if (this.icons == null)
		{
			this.icons = new Dictionary<int, PMInteractiveIcon>();
		}
		if (this.usedIcons == null)
		{
			this.usedIcons = new HashSet<int>();
		}
		if (this.appIds == null)
		{
			this.appIds = new List<string>();
		}
		if (this.appIdsPriority == null)
		{
			this.appIdsPriority = new Dictionary<string, int>();
		}
		if (this.listedAppIds == null)
		{
			this.listedAppIds = new HashSet<string>();
		}
		if (this.problematicAppIds == null)
		{
			this.problematicAppIds = new Queue<KeyValuePair<float, string>>();
		}
		if (this.unregisteredIcons == null)
		{
			this.unregisteredIcons = new HashSet<int>();
		}
	}

	/// <summary>
	/// Only starts the hide; the slot is freed later when the icon raises IconHideEvent.
	/// </summary>
	private void HideIcon(PMInteractiveIcon icon, float timeToHide)
	{
		if (this.usedIcons.Contains(icon.Id))
		{
			icon.Hide(timeToHide);
		}
	}

	/// <summary>
	/// Checks in order that the camera exists, the slot is free, an app id is available and that id
	/// is not already on screen. An id popped but rejected as already shown is not put back in the
	/// queue.
	/// </summary>
	private bool ShowIcon(PMInteractiveIcon icon)
	{
		if (this.pmCamera == null)
		{
			if (Logger.DEBUG)
			{
				Logger.Log("PMInteractiveIconsManager Can't Show Icon, there is on camera");
			}
			return false;
		}
		if (this.usedIcons.Contains(icon.Id))
		{
			if (Logger.DEBUG)
			{
				Logger.Log("PMInteractiveIconsManager Can't Show Icon, is still in use");
			}
			return false;
		}
		string appId;
		if (!this.GetNextIconAppId(out appId))
		{
			if (Logger.DEBUG)
			{
				Logger.Log("PMInteractiveIconsManager Can't Show Icon, there is no icon to show");
			}
			return false;
		}
		if (this.shownAppIds.Contains(appId))
		{
			if (Logger.DEBUG)
			{
				Logger.Log("PMInteractiveIconsManager Can't Show Icon, this icon is still showed");
			}
			return false;
		}
		this.shownAppIds.Add(appId);
		this.usedIcons.Add(icon.Id);
		this.pmCamera.gameObject.SetActiveRecursively(true);
		icon.Show(appId);
		return true;
	}

	/// <summary>
	/// Insertion sort by ascending priority number: the new id goes before the first entry with a
	/// larger number. At equal priority it goes before an entry when it is longer, or when that
	/// entry compares lower, so "b" is placed before "a" but after "b".
	/// </summary>
	private void PutToQueueByPriority(string appId)
	{
		int insertIndex = -1;
		for (int i = 0; i != this.appIdsByPriority.Count; i++)
		{
			if (this.appIdsPriority[this.appIdsByPriority[i]] == this.appIdsPriority[appId])
			{
				if (appId.Length > this.appIdsByPriority[i].Length)
				{
					insertIndex = i;
					break;
				}
				if (this.appIdsByPriority[i].CompareTo(appId) < 0)
				{
					insertIndex = i;
					break;
				}
			}
			if (this.appIdsPriority[this.appIdsByPriority[i]] > this.appIdsPriority[appId])
			{
				insertIndex = i;
				break;
			}
		}
		if (insertIndex != -1)
		{
			this.appIdsByPriority.Insert(insertIndex, appId);
		}
		else
		{
			this.appIdsByPriority.Add(appId);
		}
	}

	/// <summary>
	/// Rebuilds the live queue as the full ordered list minus the ids now on screen.
	/// </summary>
	private void RefreshQueue()
	{
		this.appIds.Clear();
		for (int i = 0; i != this.appIdsByPriority.Count; i++)
		{
			if (!this.shownAppIds.Contains(this.appIdsByPriority[i]))
			{
				this.appIds.Add(this.appIdsByPriority[i]);
			}
		}
	}

	/// <summary>
	/// Moves every id with priority 9 or lower back to the front in list order and keeps higher
	/// ones after them. With list [A1, B5, C12] and queue [C12, B5], B5 is removed, then B5 and A1
	/// are inserted at the front, giving [A1, B5, C12]; walking backwards keeps that order.
	/// </summary>
	private void RefreshQueueAfterHidingPanel()
	{
		int index = 0;
		while (index < this.appIds.Count)
		{
			if (this.appIdsPriority[this.appIds[index]] <= 9)
			{
				this.appIds.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
		for (int i = this.appIdsByPriority.Count - 1; i >= 0; i--)
		{
			if (this.appIdsPriority[this.appIdsByPriority[i]] <= 9 && !this.shownAppIds.Contains(this.appIdsByPriority[i]))
			{
				this.appIds.Insert(0, this.appIdsByPriority[i]);
			}
		}
	}

	/// <summary>
	/// Ids missing from the current list are dropped. Priority 3 or lower goes before the first
	/// queued id with a larger number, and anything else goes to the end: queue [x1, y7] with z2
	/// returned becomes [x1, z2, y7], while w5 is appended.
	/// </summary>
	private void PutToQueue(string appId)
	{
		if (this.listedAppIds.Contains(appId))
		{
			int insertIndex = -1;
			if (this.appIdsPriority[appId] <= 3)
			{
				for (int i = 0; i != this.appIds.Count; i++)
				{
					if (this.appIdsPriority[this.appIds[i]] > this.appIdsPriority[appId])
					{
						insertIndex = i;
						break;
					}
				}
			}
			if (insertIndex != -1)
			{
				this.appIds.Insert(insertIndex, appId);
			}
			else
			{
				this.appIds.Add(appId);
			}
		}
	}

	/// <summary>
	/// The index only advances when nothing was removed, so items shifted left by a removal are
	/// still checked.
	/// </summary>
	private void VerifyQueue()
	{
		int index = 0;
		while (index < this.appIds.Count)
		{
			if (!this.listedAppIds.Contains(this.appIds[index]))
			{
				this.appIds.RemoveAt(index);
			}
			else
			{
				index++;
			}
		}
	}

	/// <summary>
	/// Re-places only the first occurrence through PutToQueue's rules and does nothing if the id is
	/// not queued.
	/// </summary>
	private void UpdateQueueForApp(string appId)
	{
		int foundIndex = -1;
		for (int i = 0; i != this.appIds.Count; i++)
		{
			if (this.appIds[i] == appId)
			{
				foundIndex = i;
				break;
			}
		}
		if (foundIndex != -1)
		{
			this.appIds.RemoveAt(foundIndex);
			this.PutToQueue(appId);
		}
	}

	/// <summary>
	/// Returns an empty string rather than failing when the queue is empty.
	/// </summary>
	private string GetFromQueue()
	{
		if (this.appIds.Count <= 0)
		{
			return string.Empty;
		}
		string result = this.appIds[0];
		this.appIds.RemoveAt(0);
		return result;
	}

	/// <summary>
	/// Slots already in use are skipped by ShowIcon, so only free slots are filled.
	/// </summary>
	public void ShowIconsAgain()
	{
		if (this.icons == null)
		{
			return;
		}
		foreach (int key in this.icons.Keys)
		{
			this.ShowIcon(this.icons[key]);
		}
	}

	public void RegisterIconPlace(int x, int y)
	{
		this.RegisterIconPlace(x, y, -1);
	}

	/// <summary>
	/// A place whose id is already registered or in use is ignored, as is any place beyond the
	/// limit, where -1 means no limit. Before the first remote list a new slot is registered but
	/// stays empty until ShowIconsAgain runs.
	/// </summary>
	public void RegisterIconPlace(int x, int y, int iconSize)
	{
		this.failCounter = -1;
		this.CheckThatEverythingExist();
		PMInteractiveIconPlace place = new PMInteractiveIconPlace(x, y, iconSize);
		if (!this.icons.ContainsKey(place.GetId()) && !this.usedIcons.Contains(place.GetId()))
		{
			if (this.limitOfInteractiveIcons == -1 || (this.limitOfInteractiveIcons != -1 && this.icons.Count < this.limitOfInteractiveIcons))
			{
				if (Logger.DEBUG)
				{
					Logger.Log("PMIM RegisterIconPlace [" + x + ", " + y + "]");
				}
				this.icons.Add(place.GetId(), new PMInteractiveIcon(place, this));
				this.icons[place.GetId()].IconClikedEvent += new PMActionInt(this.IconClicked);
				this.icons[place.GetId()].IconHideEvent += new PMAction<GameObjectAnimationPMGUI, int>(this.IconHide);
				this.icons[place.GetId()].ShowIconFailEvent += new PMAction<GameObjectAnimationPMGUI, int>(this.ShowIconFail);
				this.icons[place.GetId()].IconShowEvent += new PMActionInt(this.OnInteractiveIconWasShow);
				if (this.haveConfig)
				{
					this.ShowIcon(this.icons[place.GetId()]);
				}
				return;
			}
		}
		if (Logger.DEBUG)
		{
			Logger.Log("PMIM CAN NOT RegisterIconPlace [" + x + ", " + y + "], but question is why?");
		}
		if (Logger.DEBUG)
		{
			Logger.Log("PMIM icons=" + this.icons + " usedIcons=" + this.usedIcons);
		}
	}

	/// <summary>
	/// A slot in use is only marked and hidden, and Hide removes it when the hide finishes; a free
	/// slot is removed at once.
	/// </summary>
	public void UnregisterIconPlace(int x, int y, float timeToHide)
	{
		this.failCounter = -1;
		this.CheckThatEverythingExist();
		PMInteractiveIconPlace place = new PMInteractiveIconPlace(x, y, -1);
		if (this.icons.ContainsKey(place.GetId()))
		{
			if (this.usedIcons.Contains(place.GetId()))
			{
				if (!this.unregisteredIcons.Contains(place.GetId()))
				{
					this.unregisteredIcons.Add(place.GetId());
				}
				this.HideIcon(this.icons[place.GetId()], timeToHide);
			}
			else
			{
				this.icons.Remove(place.GetId());
				if (this.icons.Count == 0)
				{
					this.RefreshQueueAfterHidingPanel();
				}
			}
		}
		else if (Logger.DEBUG)
		{
			Logger.Log("PMInteractiveIconsManager Unregister place <" + place.x + ", " + place.y + "> not possible, this place was never register");
		}
	}

	/// <summary>
	/// Keys are copied first because the loop removes entries from icons.
	/// </summary>
	public void UnregisterAllIconPlaces(float timeToHide)
	{
		this.failCounter = -1;
		this.CheckThatEverythingExist();
		int[] iconIds = new int[this.icons.Count];
		this.icons.Keys.CopyTo(iconIds, 0);
		for (int i = 0; i != iconIds.Length; i++)
		{
			if (this.usedIcons.Contains(iconIds[i]))
			{
				if (!this.unregisteredIcons.Contains(iconIds[i]))
				{
					this.unregisteredIcons.Add(iconIds[i]);
				}
				this.HideIcon(this.icons[iconIds[i]], timeToHide);
			}
			else
			{
				this.icons.Remove(iconIds[i]);
				if (this.icons.Count == 0)
				{
					this.RefreshQueueAfterHidingPanel();
				}
			}
		}
	}

	/// <summary>
	/// Slot id to its icon.
	/// </summary>
	private Dictionary<int, PMInteractiveIcon> icons;

	/// <summary>
	/// Slot ids currently showing an app.
	/// </summary>
	private HashSet<int> usedIcons;

	/// <summary>
	/// In-use slots to be removed by Hide once their icon has hidden.
	/// </summary>
	private HashSet<int> unregisteredIcons;

	/// <summary>
	/// Every parsed app id in priority order, used to rebuild appIds.
	/// </summary>
	private List<string> appIdsByPriority;

	/// <summary>
	/// Live queue; GetFromQueue pops from the front.
	/// </summary>
	private List<string> appIds;

	/// <summary>
	/// Lower numbers are shown earlier.
	/// </summary>
	private Dictionary<string, int> appIdsPriority;

	private List<string> helpList;

	private int failCounter = -1;

	/// <summary>
	/// Ids of the last remote list; PutToQueue accepts only these.
	/// </summary>
	private HashSet<string> listedAppIds;

	private HashSet<string> shownAppIds;

	/// <summary>
	/// Rejected or failed app ids, each with the time it was added.
	/// </summary>
	private Queue<KeyValuePair<float, string>> problematicAppIds;

	private List<GameObjectAnimationPMGUI> interactiveIconObjects;

	/// <summary>
	/// Set by the first parsed remote list; until then registering a slot does not show anything.
	/// </summary>
	private bool haveConfig;

	private Camera pmCamera;

	/// <summary>
	/// -1 means no limit on registered slots.
	/// </summary>
	private int limitOfInteractiveIcons = -1;

	private GameObject interactiveIconPrefab;

	private bool touchesOn = true;
}
