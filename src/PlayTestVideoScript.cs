/*
 * Runs on the spawned video plane and ends the video. Its close button, or FailVideoRoutine after
 * one frame, calls StopVideo and destroys the object. Each path then raises a static event,
 * StopVideoEvent or StopVideoFailEvent, which every subscriber receives.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class PlayTestVideoScript : MonoBehaviour {

    public static event AdAction StopVideoEvent;
    public static event AdAction<int> StopVideoSuccessEvent;
    public static event AdAction StopVideoFailEvent;

    private bool isVideoCanceled = false;
    private int randomFail = 0;

    private Vector3 p;
    private Vector3 r;
    private Vector3 s;

    private Vector3 cameraRotation;

    private bool isProviderEnable = true;

    void OnGUI()
    {
        // A 32 by 32 pixel button at the right edge of the screen, 10 pixels from the top.
        if (GUI.Button(new Rect(Screen.width - 32, 10, 32, 32), "X"))
        {
            isVideoCanceled = true;
            if (StopVideoEvent != null)
            {
                StopVideoEvent();
            }

            StopVideo();

            Destroy(this.gameObject);
        }
    }

    public static void OnStopVideo()
    {
    }

    public static void OnStopVideo(int t)
    {
    }

    IEnumerator FailVideoRoutine()
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("FAILING VIDEO NOW");
        StopVideo();
        // Unity destroys the object only at the end of the frame, so the fail event below still
        // fires from this call.
        Destroy(this.gameObject);

        if (StopVideoFailEvent != null)
        {
            StopVideoFailEvent();
        }
    }

	// Use this for initialization
	void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnDestroy()
    {
    }

    void PlayVideo() 
    {
        Debug.Log("PLAY TEST VIDEO");
    }

    void StopVideo()
    {
    }
}
