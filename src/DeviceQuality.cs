using UnityEngine;

/// <summary>
/// Tells the quality type of the device: visual effects (fades, smooth zoom) or a low-level device.
/// </summary>
public class DeviceQuality : MonoBehaviour
{
	public enum DeviceQualityType
	{
		visualeffects,
		lowlevel
	}

	private static DeviceQuality instance;

	public static DeviceQuality Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(DeviceQuality)) as DeviceQuality;
			}
			return instance;
		}
	}

	/// <summary>
	/// Set for the device the build runs on.
	/// </summary>
	public DeviceQualityType deviceQualityType;

	public DeviceQualityType GetDeviceQulaityType()
	{
		return deviceQualityType;
	}
}
