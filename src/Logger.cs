using UnityEngine;

/// <summary>
/// The kit's log switch: calls are written as if (Logger.DEBUG) Logger.Log(...).
/// </summary>
public static class Logger
{
	public static bool DEBUG = false;

	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
