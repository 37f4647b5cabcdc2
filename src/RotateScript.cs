/*
 * Spins its object about the z axis each frame, at a rate computed once in Awake.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
	public bool isInit;
	private Transform trans;

	public float rotateSpeed = 180F;
	public float diameter = 1F;

	private float rotateFactor;

	void Awake()
	{
		// With the defaults, 180 / (2π·1) · 40 ≈ 1145.9 degrees per second; later changes to
		// rotateSpeed are ignored.
		rotateFactor = rotateSpeed / (2F * Mathf.PI * diameter) * 40F;
		trans = transform;
		isInit = true;
	}
	
	void Update()
	{
		if(isInit == true)
		{
			transform.Rotate(0F, 0F, rotateFactor * Time.deltaTime);
		}
	}
}
