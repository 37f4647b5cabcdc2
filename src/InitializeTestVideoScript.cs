/*
 * Provides rewarded videos in the editor. Initialize loads a plane prefab from a project path and
 * subscribes to the static stop events of PlayTestVideoScript. ShowVideoForCoin spawns a copy of
 * that prefab, and its PlayTestVideoScript raises those static events when the copy is closed or
 * fails. This class passes each one on through its own instance events, giving points through
 * unchanged. Availability is always instant and IsVideoAvailable always returns true, so a video
 * can be started at any time.
 */
using UnityEngine;

/// <summary>
/// VideoProvider for the editor
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class InitializeTestVideoScript : MonoBehaviour, IProvider, IVideoAds 
{

    private GameObject testVideoPlane;
    private bool isVideoEnable = true;
    private bool isProviderEnable = true;

    #region IProvider implementation
    
    public event AdAction FalseBackFromBackgroundEvent;

    public bool IsProviderEnable
    {
        get
        {
            return isProviderEnable;
        }

        set 
        {
            isProviderEnable = value;
        }
    }

    private void OnFalseBackFromBackground()
    {
        if (FalseBackFromBackgroundEvent != null)
        {
            FalseBackFromBackgroundEvent.Invoke();
        }
    }
    #endregion
    #region IProvider implementation

    // -	Initialize initializes the provider with the given parameters
    public void Initialize(Transform parent, string[] ids)
    {
        if (Logger.DEBUG)
        {
            Logger.Log("Start TestVideo Initialization");
        }

        if (parent != null)
        {
            this.transform.parent = parent;
        }
        // Loads by project path, which Unity supports only inside the editor; a missing or moved
        // prefab leaves testVideoPlane null.
        testVideoPlane = (GameObject)Resources.LoadAssetAtPath("Assets/Scripts/ValvitixUtils/PluginManager/EditorPlatform/TestVideo/Plane.prefab", typeof(GameObject));

        // These are static events: the handlers come off first, so a second Initialize does not
        // deliver results twice, and come off again at destroy.
        PlayTestVideoScript.StopVideoEvent -= OnVideoWatchingCaneceled;
        PlayTestVideoScript.StopVideoSuccessEvent -= OnVideoWatchedWithSuccess;
        PlayTestVideoScript.StopVideoFailEvent -= OnFailWhileWathchingVideo;
        PlayTestVideoScript.StopVideoEvent += OnVideoWatchingCaneceled;
        PlayTestVideoScript.StopVideoSuccessEvent += OnVideoWatchedWithSuccess;
        PlayTestVideoScript.StopVideoFailEvent += OnFailWhileWathchingVideo;

        if (Logger.DEBUG)
        {
            Logger.Log("End TestVideo Initialization");
        }
    }

    public void Initialize(string[] ids)
    {
        // Same as above but leaves the object where it is in the hierarchy.
        Initialize(null, ids);
    }
    #endregion

    void OnDestroy()
    {
        PlayTestVideoScript.StopVideoEvent -= OnVideoWatchingCaneceled;
        PlayTestVideoScript.StopVideoSuccessEvent -= OnVideoWatchedWithSuccess;
        PlayTestVideoScript.StopVideoFailEvent -= OnFailWhileWathchingVideo;
    }

    private void OnVideoWatchingCaneceled()
    {
        if (VideoWatchingCaneceledEvent != null)
        {
            VideoWatchingCaneceledEvent.Invoke();
        }
    }

    /// <summary>
    /// Receives the points value from PlayTestVideoScript's success event and passes it on
    /// unchanged.
    /// </summary>
    private void OnVideoWatchedWithSuccess(int points)
    {
        if (VideoWatchedWithSuccessEvent != null)
        {
            VideoWatchedWithSuccessEvent.Invoke(points);
        }
    }

    private void OnFailWhileWathchingVideo()
    {
        if (FailWhileWathchingVideoEvent != null)
        {
            FailWhileWathchingVideoEvent.Invoke();
        }
    }

    public PMVideoAvailability Availability
    {
        get
        {
            return PMVideoAvailability.instant;
        }
    }

    public bool IsVideoEnable
    {
        get
        {
            return isVideoEnable;
        }

        set
        {
            isVideoEnable = value;
        }
    }

    public bool IsVideoAvailable()
    {
        return true;
    }

    public void CacheVideo()
    {
    }

    /// <summary>
    /// Each call spawns another copy of the plane, so Initialize must have run and loaded the
    /// prefab first.
    /// </summary>
    public void ShowVideoForCoin()
    {
        Instantiate(testVideoPlane);
    }

    public event AdAction VideoWatchingCaneceledEvent;

    #region IVideoAds implementation
    public event AdActionInt VideoWatchedWithSuccessEvent;

    public event AdAction FailWhileWathchingVideoEvent;
    #endregion
}
