/*
 * Passes sharing and mail requests on to native Android calls. Initialize stores this component as
 * the static instance and reparents it if a parent is given. Each OpenSharePanel overload joins
 * its items with no separator, hands the text to ValvitixAndroidNative, and then raises
 * FalseBackFromBackgroundEvent. SendEmail raises the same event through the stored instance, so
 * Initialize must run first for subscribers to hear it.
 */
using System;
using System.Text;
using UnityEngine;

public class AndroidSharingProvider : MonoBehaviour
{
    /// <summary>
    /// Set only by Initialize. While it is null, SendEmail skips raising the event but still opens
    /// the mail composer.
    /// </summary>
    private static AndroidSharingProvider instance = null;

    public event AdAction FalseBackFromBackgroundEvent;

    public void Initialize(Transform parent)
    {
        instance = this;
        if (Logger.DEBUG)
        {
            Logger.Log("Start initializaing sharing");
        }

        if (parent != null)
        {
            transform.parent = parent;
        }
        if (Logger.DEBUG)
        {
            Logger.Log("End initializaing sharing");
        }
    }

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent();
        }
    }

    public void OpenSharePanel(string[] shareItems)
    {
        var msg = new StringBuilder();
        // Items are appended with no separator, so {"a","b"} becomes "ab". A null array throws
        // here.
        for (int i = 0; i < shareItems.Length; i++)
        {
            msg.Append(shareItems[i]);
        }

        ValvitixAndroidNative.Instance.OpenSharePanel(msg.ToString(), string.Empty, "Sharing");
        // The event is raised right after the native call, on every share request.
        OnFalseBackFromBackground();
    }

    public void OpenSharePanel(string shareMsg, Texture2D tex,string mailTitle)
    {
        ValvitixAndroidNative.Instance.OpenSharePanel(shareMsg, mailTitle, tex, "Sharing");
        OnFalseBackFromBackground();
    }

    public void OpenSharePanel(string[] shareItems, string mailTitle)
    {
        var msg = new StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            msg.Append(shareItems[i]);
        }

        ValvitixAndroidNative.Instance.OpenSharePanel(msg.ToString(), mailTitle, "Sharing");
        OnFalseBackFromBackground();
    }

    /// <summary>
    /// position is unused, so this overload behaves like the single-argument one.
    /// </summary>
    public void OpenSharePanel(string[] shareItems, Vector2 position)
    {
        var msg = new StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            msg.Append(shareItems[i]);
        }

        ValvitixAndroidNative.Instance.OpenSharePanel(msg.ToString(), string.Empty, "Sharing");
        OnFalseBackFromBackground();
    }

    public void OpenSharePanel(string[] shareItems, string mailTitle, Vector2 position)
    {
        var msg = new StringBuilder();
        for (int i = 0; i < shareItems.Length; i++)
        {
            msg.Append(shareItems[i]);
        }

        ValvitixAndroidNative.Instance.OpenSharePanel(msg.ToString(), mailTitle, "Sharing");
        OnFalseBackFromBackground();
    }

    public static void SendEmail(String body, String email, String subject)
    {
        if (instance != null)
        {
            instance.OnFalseBackFromBackground();
        }
        // The subject is prefixed, so "x" becomes "RATE GAME x".
        PluginManager.ShowMailComposer(email, "RATE GAME " + subject, body, false);
    }
}
