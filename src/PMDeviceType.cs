/*
 * Device models in declared order from Unknown at 0; the values are implicit, so inserting a
 * member shifts every later value.
 */
using UnityEngine;

public enum PMDeviceType
{
	Unknown,
	iPhone1G,
	iPhone3G,
	iPhone3GS,
	iPhone4,
	iPhone4S,
    iPhone5,
    iPhone5C,
    iPhone5S,
	iPhone6,
	iPhone6Plus,
	iPodTouch1,
	iPodTouch2,
	iPodTouch3,
	iPodTouch4,
	iPodTouch5,
	iPad1,
	iPad2,
	iPad3,
	iPad4,
	iPadAir,
	iPadAir2,
	iPadMini,
	iPadMiniRetina,
	iPadMiniRetina2
}
