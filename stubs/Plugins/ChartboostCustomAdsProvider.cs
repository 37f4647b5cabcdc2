// Stand-in for the Chartboost custom-ad network behind BubblesManager's `chartboost` field: an ad asked for a tag
// is "downloaded" in one frame, then CompletePrepareCustomAdEvent (FailPrepareCustomAdEvent for an empty tag).
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChartboostCustomAdsProvider : MonoBehaviour, ICustomAdsProvider
{
	public event AdActionString CompletePrepareCustomAdEvent;
	public event AdActionString FailPrepareCustomAdEvent;

	private HashSet<string> prepared = new HashSet<string>();

	public bool HavePreparedCustomAd(string tag)
	{
		return this.prepared.Contains(tag);
	}

	public void PrepareCustomAd(string tag)
	{
		StartCoroutine(Prepare(tag));
	}

	private IEnumerator Prepare(string tag)
	{
		yield return 0;
		if (string.IsNullOrEmpty(tag))
		{
			if (FailPrepareCustomAdEvent != null) FailPrepareCustomAdEvent(tag);
			yield break;
		}
		this.prepared.Add(tag);
		if (CompletePrepareCustomAdEvent != null) CompletePrepareCustomAdEvent(tag);
	}
}
