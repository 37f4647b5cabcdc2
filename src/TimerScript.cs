/*
 * Drives a circular timer display by rotating timerFace from 0 to -360 degrees about z over
 * successive physics steps, counting up or, when reverting, down. A coroutine advances a 0..1
 * fraction by speed/100 per step, and ShowPercentage turns that fraction into a rotation. At the
 * half turn, ShowPercentage also swaps the face between two depths. Awake must capture the face
 * position before anything starts the timer.
 */
using UnityEngine;
using System.Collections;

public class TimerScript : MonoBehaviour
{
	public float speed = .65F;
	public bool isRevert;
	public Transform timerFace;
	private Vector3 pos_180_360;
	private Vector3 pos_0_180;
	public bool startOnEnable;

	void OnEnable()
	{
		if(startOnEnable == true)
		{
			StartTimer(speed, isRevert);
		}
	}
	
	void Awake()
	{
		pos_180_360 = timerFace.localPosition;
		pos_0_180 = pos_180_360;
		// This copy differs only in z = 0.1 and is used for the other half of the turn.
		pos_0_180.z = .1F;
	}

	public void StartTimer(float newSpeed = 0F, bool revert = false)
	{
		isRevert = revert;
		if(newSpeed != 0F)
		{
			speed = newSpeed;
		}

		timerFace.localRotation = Quaternion.Euler(Vector3.zero);
		timerFace.localPosition = pos_180_360;

		gameObject.SetActive(true);

		// Stopping first prevents two Timer coroutines from running after a restart.
		StopCoroutine("Timer");
		StartCoroutine("Timer");
	}
	
	public void StopTimer()
	{
		StopCoroutine("Timer");
	}
	
	public void DisableTimer()
	{
		StopCoroutine("Timer");
		gameObject.SetActive(false);
	}
	
	IEnumerator Timer()
	{
		float percentage = isRevert == true ? 1F : 0F;
		// With the default speed 0.65 the step is 0.0065, so a full turn takes about 154 fixed
		// updates.
		float step = speed / 100F;

		if(isRevert == true)
		{
			do
			{
				percentage -= step;
				ShowPercentage(percentage);
				yield return new WaitForFixedUpdate();
			}while(percentage > 0F + step);
			// The loop stops within one step of the end, and this call snaps the face exactly to
			// the end value.
			ShowPercentage(0F);
		}
		else
		{
			do
			{
				percentage += step;
				ShowPercentage(percentage);
				
				yield return new WaitForFixedUpdate();
			}while(percentage < 1F - step);
			ShowPercentage(1F);
		}
	}
	
	public void ShowPercentage(float percentage_0_1)
	{
		Vector3 e = Vector3.zero;
		e.z = percentage_0_1 * -360F;
		
		if(isRevert == true)
		{
			// When reverting, the half is chosen from the rotation set by the previous call, not
			// from e.z.
			if(timerFace.localRotation.eulerAngles.z < 180F)
			{
				timerFace.localPosition = pos_0_180;
			}
			else
			{
				timerFace.localPosition = pos_180_360;
			}
		}
		else
		{
			// Above -180 means less than half a turn; for example, 0.4 gives -144, which keeps the
			// first position.
			if(e.z > - 180F)
			{
				timerFace.localPosition = pos_180_360;
			}
			else
			{
				timerFace.localPosition = pos_0_180;
			}
		}
		
		timerFace.localRotation = Quaternion.Euler(e);
	}
}
