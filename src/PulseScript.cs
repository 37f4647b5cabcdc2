/*
 * Makes its object pulse by scaling it uniformly between its x scale at start and that scale times
 * percentOfScale. Each physics tick an interpolation factor moves by speed, and its direction
 * reverses once the factor leaves 0..1. StartPulse must capture the base scale before FixedUpdate
 * animates, and StopPulse restores that scale.
 */
using UnityEngine;

public class PulseScript : MonoBehaviour
{
	public bool startWithEnable;
	private bool anim;
	private Transform trans;

	private float defaultScaleFactor;
	private float percentScaleFactor;
	public float percentOfScale = 1.2F;
	public float speed = 0.01F;
	private float targetScaleFactor;
	private Vector3 targetScale;

	public void StartPulse()
	{
		trans = transform;
		
		defaultScaleFactor = trans.localScale.x;
		percentScaleFactor = defaultScaleFactor * percentOfScale;
		
		// Starting at 0 begins the pulse at the resting scale.
		targetScaleFactor = 0F;
		targetScale = trans.localScale;
		
		anim = true;
	}
	
	public void StopPulse()
	{
		if(anim == true)
		{
			anim = false;
			// All three axes are set from the x scale, so the object ends uniformly scaled.
			targetScale.x = targetScale.y = targetScale.z = defaultScaleFactor;
			trans.localScale = targetScale;
		}
	}
	
	void OnEnable()
	{
		if(startWithEnable == true)
		{
			StartPulse();
		}
	}

	void OnDisable()
	{
		StopPulse();
	}

	void FixedUpdate()
	{
		if(anim == true)
		{
			targetScale.x = targetScale.y = targetScale.z = Mathf.Lerp(defaultScaleFactor, percentScaleFactor, targetScaleFactor);
			trans.localScale = targetScale;
			
			// The factor can overshoot by one step before it reverses, for example to 1.005, but
			// Mathf.Lerp clamps t, so the scale never passes the target.
			if(targetScaleFactor > 1F || targetScaleFactor < 0F)
			{
				speed *= -1F;
			}
			
			targetScaleFactor += speed;
		}
	}
}
