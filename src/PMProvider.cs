/*
 * Describes a provider in a serializable form, with non-null defaults, so HaveAllFields is true
 * only after tag, providerName and className are set to non-empty values.
 */
using System;

[Serializable]
public class PMProvider
{
	public PMProvider()
	{
		this.tag = string.Empty;
		this.providerName = string.Empty;
		this.className = string.Empty;
		this.priority = PMProviderPriority.on_idle;
		this.type = PMProviderType.ad;
		this.keys = new string[0];
		this.alternativeTag = new string[0];
	}

	/// <summary>
	/// Empty keys and alternativeTag arrays pass; only null fails.
	/// </summary>
	public bool HaveAllFields()
	{
		return !string.IsNullOrEmpty(this.tag) && !string.IsNullOrEmpty(this.providerName) && !string.IsNullOrEmpty(this.className) && this.keys != null && this.alternativeTag != null;
	}

	public string tag;

	public string providerName;

	public string className;

	public PMProviderPriority priority;

	public PMProviderType type;

	public string[] keys;

	public string[] alternativeTag;
}
