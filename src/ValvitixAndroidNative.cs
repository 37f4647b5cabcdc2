using UnityEngine;

/// <summary>
/// The kit's native Android helper: hands the share sheet to its Java class.
/// </summary>
public class ValvitixAndroidNative
{
	public const string JavaClassName = "com.valvitix.androidnative.ValvitixAndroidNative";

	private static ValvitixAndroidNative instance;

	public static ValvitixAndroidNative Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ValvitixAndroidNative();
			}
			return instance;
		}
	}

	public void OpenSharePanel(string message, string mailTitle, string chooserTitle)
	{
		if (Logger.DEBUG) Logger.Log("ValvitixAndroidNative.OpenSharePanel: " + message);
		new AndroidJavaClass(JavaClassName).CallStatic("openSharePanel", message, mailTitle, chooserTitle);
	}

	/// <summary>
	/// The texture goes to the Java side with the text, which shares it as an image.
	/// </summary>
	public void OpenSharePanel(string message, string mailTitle, Texture2D texture, string chooserTitle)
	{
		if (Logger.DEBUG) Logger.Log("ValvitixAndroidNative.OpenSharePanel with image: " + message);
		new AndroidJavaClass(JavaClassName).CallStatic("openSharePanelWithImage", message, mailTitle, texture, chooserTitle);
	}
}
