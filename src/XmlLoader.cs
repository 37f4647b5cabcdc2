using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Loads the remote config (XMLFile.iospluginmanager): the copy cached by the last refresh, else the
/// one bundled in Resources/PluginManager. A refresh fetches a url with WWW, caches and parses it.
/// Each file is a root element holding parameter elements:
/// &lt;parameter key="..." type="standard|sequence|valvitix_prompt|more_games|other"&gt;value&lt;/parameter&gt;
/// </summary>
public class XmlLoader : MonoBehaviour
{
	public event XmlLoadDelegate XmlLoadEvent;
	public event XmlLoadFailDelegate XmlLoadFailEvent;

	private string configUrl;

	/// <summary>
	/// What was loaded last; null until a load succeeds.
	/// </summary>
	public Dictionary<string, PMXmlValue> Parameters { get; private set; }

	public static string GetXmlDirectoryPath()
	{
		return Path.Combine(Application.persistentDataPath, "PluginManager");
	}

	private static string CachedFilePath
	{
		get { return Path.Combine(GetXmlDirectoryPath(), XMLFile.iospluginmanager + ".xml"); }
	}

	public void Init()
	{
		if (File.Exists(CachedFilePath))
		{
			this.Load(File.ReadAllText(CachedFilePath), CachedFilePath);
			return;
		}
		string path = "PluginManager/" + XMLFile.iospluginmanager;
		TextAsset bundled = Resources.Load(path) as TextAsset;
		this.Load(bundled != null ? bundled.text : null, path);
	}

	/// <summary>
	/// Fetches the url, or the last one fetched when it is null; with none known, loads the local copy
	/// again.
	/// </summary>
	public void RefreshConfig(string url)
	{
		if (url != null)
		{
			this.configUrl = url;
		}
		if (this.configUrl == null)
		{
			this.Init();
			return;
		}
		this.StartCoroutine(this.Fetch(this.configUrl));
	}

	private IEnumerator Fetch(string url)
	{
		if (Logger.DEBUG) Logger.Log("XmlLoader fetching " + url);
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error) || Parse(www.text) == null)
		{
			this.Load(null, url);
			yield break;
		}
		Directory.CreateDirectory(GetXmlDirectoryPath());
		File.WriteAllText(CachedFilePath, www.text);
		this.Load(www.text, url);
	}

	private void Load(string xml, string path)
	{
		Dictionary<string, PMXmlValue> parameters = Parse(xml);
		if (parameters == null)
		{
			if (Logger.DEBUG) Logger.Log("XmlLoader can't load " + path);
			if (this.XmlLoadFailEvent != null) this.XmlLoadFailEvent(path);
			return;
		}
		this.Parameters = parameters;
		if (this.XmlLoadEvent != null) this.XmlLoadEvent(parameters);
	}

	/// <summary>
	/// The parameters of a config text by key; null when the text is no config. An unknown type reads
	/// as other.
	/// </summary>
	public static Dictionary<string, PMXmlValue> Parse(string xml)
	{
		if (string.IsNullOrEmpty(xml))
		{
			return null;
		}
		XmlDocument document = new XmlDocument();
		try
		{
			document.LoadXml(xml);
		}
		catch (XmlException)
		{
			return null;
		}
		Dictionary<string, PMXmlValue> parameters = new Dictionary<string, PMXmlValue>();
		foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("parameter"))
		{
			PMXmlValueType type = PMXmlValueType.standard;
			string typeName = element.GetAttribute("type");
			if (typeName != string.Empty && !Enum.TryParse(typeName, out type))
			{
				type = PMXmlValueType.other;
			}
			parameters[element.GetAttribute("key")] = new PMXmlValue(type, element.InnerText);
		}
		return parameters;
	}
}
