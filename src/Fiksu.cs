using UnityEngine;

public class Fiksu : MonoBehaviour 
{
	public static AndroidJavaClass fiksuPlugin;
	// Use this for initialization
	void Start () {
	}
		
	/// <summary>
	/// Does nothing on other platforms, so fiksuPlugin stays null there and must not be called.
	/// </summary>
	public static void init ()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("FiksuPlugin before getting class");
			fiksuPlugin = new AndroidJavaClass("com.valvitix.fiksuplugin.FiksuUnityBinding"); 

			fiksuPlugin.CallStatic("initialize");
		}
	}
	// Update is called once per frame
	void Update () {

	}
}
