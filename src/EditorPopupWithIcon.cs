/*
 * Shows a popup drawn with OnGUI that can carry an app icon, with each icon URL looked up by app
 * id from the iTunes lookup service. Initialize creates the URL map and starts DownloadAllIcons,
 * which runs one TryGetIcon lookup at a time and stores each artworkUrl60 value, or null when the
 * request fails. ShowPopup stores the text and buttons, starts loading the icon texture if a URL
 * is already known, and turns the popup on. OnGUI then draws it until a button is clicked, which
 * hides it and raises ClickButtonEvent with that button's text. Initialize has to run before
 * ShowPopup, because ShowPopup reads the map it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Editor Popup with icon.
/// </summary>
public class EditorPopupWithIcon : MonoBehaviour, IPopupWithIcon
{
    /// <summary>
    /// Maps an app id to its artwork URL; a null value means the lookup failed, and a missing key
    /// means it has not finished yet.
    /// </summary>
    private Dictionary<string, string> iconsUrl = null;
    /// <summary>
    /// Counts lookups still running: DownloadAllIcons adds one before each request and TryGetIcon
    /// takes one away when it ends, so the loop waits for each download before starting the next.
    /// </summary>
    private int iconSemafor = 0;

    private Texture tex = null;
    private bool popupActive = false;
    private string title;
    private string message; 
    private string[] buttons; 
    private string popupAppId = "";

    #region IPopupWithIcon implementation
    public event AdActionString ClickButtonEvent;

    private void OnClickButton(string button)
    {
        if (ClickButtonEvent != null)
        {
            ClickButtonEvent.Invoke(button);
        }
    }

    /// <summary>
    /// Every app id is reported as installed.
    /// </summary>
    public bool IsAppInstalled(string appId)
    {
        return true;
    }

    public void Initialize(Transform parent, string[] apps)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }
        iconsUrl = new Dictionary<string, string>();
        StartCoroutine(DownloadAllIcons(apps));
    }

    public void ShowPopup(string appId, string title, string message, string[] buttons)
    {
        this.title =  title;
        this.message = message;
        this.buttons = buttons;
        popupAppId = appId;

        // With no finished lookup or a null URL, the popup still shows, just without an icon.
        if (iconsUrl.ContainsKey(appId))
        {
            if (iconsUrl[appId] != null)
            {
                // The texture arrives later; OnGUI starts drawing it on the first frame after tex
                // is set.
                StartCoroutine(TryGetIconTex(iconsUrl[appId]));
            }
        }

        popupActive = true;
    }
    #endregion

    IEnumerator DownloadAllIcons(string[] apps)
    {
        iconSemafor = 0;
        for (int i = 0; i != apps.Length; i++)
        {
            iconSemafor++;
            if (Logger.DEBUG)
            {
                Logger.Log("next appId=" + apps[i] + " with i=" + i);
            }
            StartCoroutine(TryGetIcon(apps[i]));
            // WaitForSeconds runs on scaled time and would never end while timeScale is 0, so a
            // paused game polls once per frame instead of once per second.
            while (iconSemafor > 0)
            {
                if (Time.timeScale > 0f)
                {
                    yield return new WaitForSeconds(1);
                }
                else
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }
    }

    IEnumerator TryGetIcon(string appId)
    {
        WWW www = new WWW("http://ax.itunes.apple.com/WebObjects/MZStoreServices.woa/wa/wsLookup?id="+appId);
        if (Logger.DEBUG)
        {
            Logger.Log("XY Download app info="+appId);
        }
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            string appInfo = www.text;
            // A repeated app id in the list keeps the first answer.
            if (!iconsUrl.ContainsKey(appId))
            {
                iconsUrl.Add(appId, GetUrlFromAppInfo(appInfo));               
            }
        }
        else
        {
            if (!iconsUrl.ContainsKey(appId))
            {
                iconsUrl.Add(appId, null);
            }
            Debug.LogWarning("WARNING problem with connections to get itunes info about app " + appId);
        }
        // Lowered on both success and failure, so one failed lookup never stalls the rest of the
        // list.
        iconSemafor--;
    }

    private string GetUrlFromAppInfo(string appInfo)
    {
        // The key includes the quotes around the value, so for text like "artworkUrl60":"ABC" the
        // start lands on A, the end on the quote after C, and the result is ABC.
        const string key = "artworkUrl60\":\"";

        int urlStart = appInfo.IndexOf(key);
        if (urlStart == -1)
        {
            return null;
        }
        urlStart += key.Length;
        int urlEnd = appInfo.IndexOf('\"', urlStart);
        return appInfo.Substring(urlStart, urlEnd - urlStart);
    }

    IEnumerator TryGetIconTex(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            tex = www.texture;
        }
    }

    void OnGUI()
    {
        if (popupActive)
        {
            GUI.Box(new Rect(Screen.width*0.25f, Screen.height*0.05f, Screen.width*0.5f, Screen.height*0.75f), title);
            GUI.Label(new Rect(Screen.width*0.3f, Screen.height*0.35f, Screen.width*0.4f, Screen.height*0.1f), message);
            if (tex != null)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0.3f , Screen.height * 0.06f, Screen.width * 0.4f, Screen.height * 0.18f), tex);
            }

            // The buttons share 40% of the screen width, starting at 30%; with 2 buttons each is
            // 0.2 wide, placed at 0.3 and 0.5.
            float buttonSize = 0.4f/buttons.Length;
            for (int i = 0; i != buttons.Length; i++)
            {
                if (GUI.Button(new Rect(Screen.width * (0.3f+ i*buttonSize), Screen.height * 0.5f, Screen.width * buttonSize, Screen.height*0.1f), buttons[i]))
                {
                    // The popup is hidden and the icon cleared before the event is raised, so a
                    // handler that calls ShowPopup again starts from a clean state.
                    popupActive = false;
                    tex = null;
                    OnClickButton(buttons[i]);
                }
            }
        }
    }
}
