/*
 * Runs tweens of alpha, orthographic size, scale, position, curved paths and rotation as
 * coroutines on one AnimMaster, which Instance creates on a new GameObject at first use. Each
 * start call takes an ID from generateUniqueID, applies any given start value at once and launches
 * a coroutine. On each animated frame that coroutine checks whether the target was destroyed, then
 * whether StopCoroutine flagged the ID, and otherwise interpolates by elapsed real time. A full
 * run snaps to the target, frees the ID and raises stopAnimationEvent. A destroyed target or a
 * stop request frees the ID, raises animatedObjectIsNullEvent or interruptAnimationEvent, and
 * leaves the last value in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shared handler signature for the three static lifecycle events. The argument is the ID that the
/// start call returned.
/// </summary>
public delegate void StopAnimMasterCoroutine (int ID);

public class AnimMaster : MonoBehaviour {
	private static AnimMaster instance;
	/// <summary>
	/// IDs of animations whose coroutine is still running. An ID leaves this set on completion,
	/// interruption or a destroyed target, and generateUniqueID will not hand out an ID that is
	/// still in it.
	/// </summary>
	private HashSet<int> usedID;
	/// <summary>
	/// IDs for which StopCoroutine requested a stop that no coroutine has acted on yet. Interrupt
	/// and ObjectIsNull remove them.
	/// </summary>
	private HashSet<int> stopID;

	public static float coroutineSpeed = 0;

	/// <summary>
	/// Raised after an animation has run its full time and its final value has been written, just
	/// after its ID was freed.
	/// </summary>
	public static event StopAnimMasterCoroutine stopAnimationEvent;
	// Interrupt anim after Object is null oe coroutine ordered to stop
	public static event StopAnimMasterCoroutine interruptAnimationEvent;
	/// <summary>
	/// Raised when the animated GameObject, or a camera's GameObject, is found destroyed. Its ID
	/// has already been removed from both sets.
	/// </summary>
	public static event StopAnimMasterCoroutine animatedObjectIsNullEvent;

	/// <summary>
	/// An event with no subscribers is null, so each raiser checks before invoking. Because the
	/// events are static, subscribers must unsubscribe themselves.
	/// </summary>
	private void OnInterruptAnim (int ID) {
		if (interruptAnimationEvent != null) interruptAnimationEvent(ID);
	}
	private void OnAnimIsNull (int ID) {
		if (animatedObjectIsNullEvent != null) animatedObjectIsNullEvent(ID);
	}
	private void OnStopAnim (int ID) {
		if (stopAnimationEvent != null) stopAnimationEvent(ID);
	}

	public static AnimMaster Instance {
		get {
			// Unity's overloaded == also treats a destroyed component as null, so after the host
			// is destroyed the next access builds a new host with empty ID sets.
			if (instance == null) {
				GameObject go = new GameObject();
				instance = go.AddComponent<AnimMaster>();
				go.name = "animMaster";
				instance.usedID = new HashSet<int>();
				instance.stopID = new HashSet<int>();
			}
			return instance;
		}
	}

	private int newIDCounter;
	/// <summary>
	/// Pre-increments and then skips IDs still in usedID, so the first ID handed out is 1. For
	/// example, with the counter at 4 and usedID holding {5, 6}, it returns 7 and records it as
	/// used.
	/// </summary>
	private int generateUniqueID () {
		newIDCounter++;
		while (usedID.Contains(newIDCounter)) newIDCounter++;
		usedID.Add(newIDCounter);
		return newIDCounter;
	}

	/// <summary>
	/// Only sets a flag, and unknown or already finished IDs are ignored. The coroutine acts on the
	/// flag at its next per-frame check, so the animation keeps its current value and stops there.
	/// </summary>
	public static void StopCoroutine(int ID) {
		if (Instance.usedID.Contains(ID)) Instance.stopID.Add(ID);
	}
	/// <summary>
	/// Reports false as soon as a stop is requested, even though the coroutine only exits on its
	/// next frame.
	/// </summary>
	public static bool CoroutineStillAlive(int ID) {
		if (Instance.usedID.Contains(ID) && !Instance.stopID.Contains(ID)) return true;
		return false;
	}

	/// <summary>
	/// Consumes a pending stop request. Removing the ID from usedID is what makes the caller's
	/// after-loop branch skip the final snap and the stop event.
	/// </summary>
	private bool Interrupt (int ID) {
		if (stopID.Contains(ID)) {
			usedID.Remove(ID);
			stopID.Remove(ID);
			OnInterruptAnim(ID);
			return true;
		}
		return false;
	}
	/// <summary>
	/// The Unity null check is also true for a destroyed object. Both sets are cleared so the ID
	/// can never be reported by CoroutineStillAlive again.
	/// </summary>
	private bool ObjectIsNull (int ID, GameObject go) {
		if (go == null) {
			if (usedID.Contains(ID)) usedID.Remove(ID);
			if (stopID.Contains(ID)) stopID.Remove(ID);
			OnAnimIsNull(ID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writing the start alpha before StartCoroutine matters because the coroutine reads its start
	/// value from the material on its first step. Accessing renderer.material works on this
	/// renderer's own material instance.
	/// </summary>
	private int changeAlphaTo (GameObject go, float fromAlpha, float toAlpha, float time) {
		Color color = go.renderer.material.color;
		color.a = fromAlpha;
		go.renderer.material.color = color;
		int ID = generateUniqueID();
		StartCoroutine(animChangeAlphaTo(go, toAlpha, time, ID));
		return ID;
	}
	private int changeAlphaTo (GameObject go, float toAlpha, float time) {
		int ID = generateUniqueID();
		StartCoroutine(animChangeAlphaTo(go, toAlpha, time, ID));
		return ID;
	}
	
	/// <summary>
	/// A perspective camera gets no animation and no ID, and -1 is returned instead.
	/// </summary>
	private int changeCameraOrtographicSize (Camera cam, float fromSize, float toSize, float time) {
		if (cam.isOrthoGraphic){
			cam.orthographicSize = fromSize;
			int ID = generateUniqueID();
			StartCoroutine(animChangeCameraOrtSize(cam, toSize, time, ID));
			return ID;
		}
		return -1;
	}
	private int changeCameraOrtographicSize (Camera cam, float toSize, float time) {
		if (cam.isOrthoGraphic){
			int ID = generateUniqueID();
			StartCoroutine(animChangeCameraOrtSize(cam, toSize, time, ID));
			return ID;
		}
		return -1;
	}
	
	/// <summary>
	/// Like the other "from" variants, this sets the start value first so that the coroutine
	/// captures it as its interpolation origin.
	/// </summary>
	private int scaleFromTo (GameObject go, Vector3 fromScale, Vector3 toScale, float time) {
		go.transform.localScale = fromScale;
		int ID = generateUniqueID();
		StartCoroutine(animScaleTo(go, toScale, time, ID));
		return ID;
	}
	private int scaleTo (GameObject go, Vector3 toScale, float time) {
		int ID = generateUniqueID();
		StartCoroutine(animScaleTo(go, toScale, time, ID));
		return ID;
	}
	
	private int moveFromTo (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time) {
		go.transform.position = fromPosition;
		int ID = generateUniqueID();
		StartCoroutine(animMoveTo(go, toPosition, time, ID));
		return ID;
	}
	private int moveTo (GameObject go, Vector3 toPosition, float time) {
		int ID = generateUniqueID();
		StartCoroutine(animMoveTo(go, toPosition, time, ID));
		return ID;
	}
	// waitOnStart means that wait is at the beginning of the animation. Otherwise wait time added to time at the end of animation (so animation beginning will be faster)
	private int moveTo (GameObject go, Vector3 toPosition, float time, float wait, bool waitOnStart) {
		// Here time covers both the wait and the movement. See animMoveToWithWait for how they
		// split.
		int ID = generateUniqueID();
		StartCoroutine(animMoveToWithWait(go, toPosition, time, ID, wait, waitOnStart));
		return ID;
	}
	
	private int moveLocalFromTo (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time) {
		go.transform.localPosition = fromPosition;
		int ID = generateUniqueID();
		StartCoroutine(animMoveLocalTo(go, toPosition, time, ID));
		return ID;
	}
	private int moveLocalTo (GameObject go, Vector3 toPosition, float time) {
		int ID = generateUniqueID();
		StartCoroutine(animMoveLocalTo(go, toPosition, time, ID));
		return ID;
	}

	/// <summary>
	/// The false flag makes animCurveMove work in world position, while curveLocalMove passes true
	/// for localPosition.
	/// </summary>
	private int curveMove (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		go.transform.position = fromPosition;
		int ID = generateUniqueID();
		StartCoroutine(animCurveMove(false, go, toPosition, time, deviation, direction, ID));
		return ID;
	}
	private int curveLocalMove (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		go.transform.localPosition = fromPosition;
		int ID = generateUniqueID();
		StartCoroutine(animCurveMove(true, go, toPosition, time, deviation, direction, ID));
		return ID;
	}

	/// <summary>
	/// Works on localRotation, so the rotation is relative to the parent.
	/// </summary>
	public int rotate (GameObject go, Quaternion fromQuaternion, Quaternion toQuaternion, float time) {
		go.transform.localRotation = fromQuaternion;
		int ID = generateUniqueID();
		StartCoroutine(animRotate(go, toQuaternion, time, ID));
		return ID;
	}
	/// <summary>
	/// Rotates around a point rather than toward a target rotation. The object's position moves
	/// along an arc as well as its orientation.
	/// </summary>
	public int rotateTowardsToPoint (GameObject go, Vector3 axis, Vector3 point, float angle, float time) {
		int ID = generateUniqueID();
		StartCoroutine(animRotateTowardPoint(go, axis, point, angle, time, ID));
		return ID;
	}
#region AnimObjects
	
	/// <summary>
	/// Timing uses Time.realtimeSinceStartup, so Time.timeScale has no effect. The first change
	/// happens one frame after start, because the yield comes before the checks. Mathf.Lerp clamps
	/// its fraction, so a frame that lands past time still gives exactly toAlpha. With time of zero
	/// or less the loop is skipped and the snap and stopAnimationEvent occur inside StartCoroutine,
	/// before the caller has received the ID.
	/// </summary>
	private IEnumerator animChangeAlphaTo (GameObject go, float toAlpha, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		Color color = go.renderer.material.color;
		float startAlpha = color.a;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			color.a = Mathf.Lerp(startAlpha, toAlpha, (Time.realtimeSinceStartup - startCoroutineTime) / time);
			go.renderer.material.color = color;
		}
		// This branch is only reached with the ID still present when neither ObjectIsNull nor
		// Interrupt ended the run.
		if (usedID.Contains(ID)){
			color.a = Mathf.Lerp(startAlpha, toAlpha, 1f);
			go.renderer.material.color = color;
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	private IEnumerator animChangeCameraOrtSize (Camera cam, float toSize, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		float startSize = cam.orthographicSize;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			// Testing the camera's GameObject lets one helper cover cameras. The ternary avoids
			// reading gameObject from a destroyed camera.
			if (ObjectIsNull(ID, cam != null ? cam.gameObject : null)) break;
			if (Interrupt(ID)) break;
			cam.orthographicSize = Mathf.Lerp(startSize, toSize, (Time.realtimeSinceStartup - startCoroutineTime) / time);
		}
		if (usedID.Contains(ID)){
			cam.orthographicSize = Mathf.Lerp(startSize, toSize, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	private IEnumerator animScaleTo (GameObject go, Vector3 toScale, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		Vector3 startScale = go.transform.localScale;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			go.transform.localScale = Vector3.Lerp(startScale, toScale, (Time.realtimeSinceStartup - startCoroutineTime) / time);
		}
		if (usedID.Contains(ID)){
			go.transform.localScale = Vector3.Lerp(startScale, toScale, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	private IEnumerator animMoveTo (GameObject go, Vector3 toPos, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		Vector3 startPos = go.transform.position;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			go.transform.position = Vector3.Lerp(startPos, toPos, (Time.realtimeSinceStartup - startCoroutineTime) / time);
		}
		if (usedID.Contains(ID)){
			go.transform.position = Vector3.Lerp(startPos, toPos, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}

	/// <summary>
	/// Example: with time 2, wait 0.5 and waitOnStart true, it waits 0.5 s and then moves over 1.5
	/// s. With waitOnStart false, it moves over 1.5 s and then waits 0.5 s before the snap and
	/// stopAnimationEvent. If wait is at least time, no interpolation frames run.
	/// </summary>
	private IEnumerator animMoveToWithWait (GameObject go, Vector3 toPos, float time, int ID, float wait, bool waitOnStart) {
		if (waitOnStart) yield return new WaitForSeconds(wait);
		float startCoroutineTime = Time.realtimeSinceStartup;
		// Captured after the leading wait, so any movement made during the wait becomes the start
		// of the path.
		Vector3 startPos = go.transform.position;
		// Catches a destruction or stop request that happened during the leading wait, before the
		// first position is written.
		if (!ObjectIsNull(ID, go) && !Interrupt(ID)) {
			while(Time.realtimeSinceStartup - startCoroutineTime < time - wait) {		
				yield return new WaitForEndOfFrame();
				if (ObjectIsNull(ID, go)) break;
				if (Interrupt(ID)) break;
				go.transform.position = Vector3.Lerp(startPos, toPos, (Time.realtimeSinceStartup - startCoroutineTime) / (time - wait));
			}
		}
		// The moving phase above already freed the ID of a destroyed or interrupted object.
		if (usedID.Contains(ID) && !waitOnStart) yield return new WaitForSeconds(wait);
		// The object is checked again because it may have been destroyed during the trailing wait,
		// which has no per-frame checks.
		if (usedID.Contains(ID) && !ObjectIsNull(ID, go)){
			go.transform.position = Vector3.Lerp(startPos, toPos, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	private IEnumerator animMoveLocalTo (GameObject go, Vector3 toPos, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		Vector3 startPos = go.transform.localPosition;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			go.transform.localPosition = Vector3.Lerp(startPos, toPos, (Time.realtimeSinceStartup - startCoroutineTime) / time);
		}
		if (usedID.Contains(ID)){
			go.transform.localPosition = Vector3.Lerp(startPos, toPos, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	/// <summary>
	/// Adds a sideways offset of direction times deviation times sin(pi times progress) to the
	/// straight path. The offset is zero at both ends and full at the midpoint.
	/// </summary>
	private IEnumerator animCurveMove (bool isLocal, GameObject go, Vector3 toPos, float time, float deviation, Vector3 direction, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		Vector3 startPos = isLocal ? go.transform.localPosition : go.transform.position;
		// Normalizing makes deviation the offset distance in units, whatever the length of
		// direction. A zero direction gives a straight path.
		direction = direction.normalized;
		float progress;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			progress = (Time.realtimeSinceStartup - startCoroutineTime) / time;
			// Example: with deviation 2 and progress 0.5, sin(pi/2) = 1 and the object sits 2
			// units along direction from the straight-line midpoint.
			if (isLocal)
				go.transform.localPosition = Vector3.Lerp(startPos, toPos, progress) + direction * deviation * Mathf.Sin(Mathf.PI * progress);
			else
				go.transform.position = Vector3.Lerp(startPos, toPos, progress) + direction * deviation * Mathf.Sin(Mathf.PI * progress);
		}
		if (usedID.Contains(ID)){
			// At progress 1 the sine term is almost zero, so the end position is toPos up to float
			// rounding.
			progress = 1f;
			if (isLocal)
				go.transform.localPosition = Vector3.Lerp(startPos, toPos, progress) + direction * deviation * Mathf.Sin(Mathf.PI * progress);
			else
				go.transform.position = Vector3.Lerp(startPos, toPos, progress) + direction * deviation * Mathf.Sin(Mathf.PI * progress);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}

	private IEnumerator animRotate (GameObject go, Quaternion toRotation, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		// Captured as localRotation, which is why rotate sets its start value on localRotation
		// too.
		Quaternion startRotation = go.transform.localRotation;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			go.transform.localRotation = Quaternion.Lerp(startRotation, toRotation, (Time.realtimeSinceStartup - startCoroutineTime) / time);
		}
		if (usedID.Contains(ID)){
			go.transform.localRotation = Quaternion.Lerp(startRotation, toRotation, 1f);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	
	/// <summary>
	/// RotateAround takes point and axis in world space. Rotation is applied incrementally and
	/// tracked in actualAngle, because each step is relative to the current state.
	/// </summary>
	private IEnumerator animRotateTowardPoint (GameObject go, Vector3 axis, Vector3 point, float angle, float time, int ID) {
		float startCoroutineTime = Time.realtimeSinceStartup;
		float actualAngle = 0;
		while(Time.realtimeSinceStartup - startCoroutineTime < time) {		
			yield return new WaitForEndOfFrame();
			if (ObjectIsNull(ID, go)) break;
			if (Interrupt(ID)) break;
			// Each step is Time.deltaTime divided by time, times angle. For example, with angle
			// 90, time 1 and frames of 1/60 s, each step is 1.5 degrees. Time.deltaTime follows
			// timeScale, while the loop end is timed in real time.
			float periodAngle = Time.deltaTime / time * angle;
			actualAngle += periodAngle;
			go.transform.RotateAround(point, axis, periodAngle);
		}
		if (usedID.Contains(ID)){
			// Rotates by whatever is still missing, so the full run totals exactly angle whatever
			// the frame timing was. A step that overshot gives a negative correction here.
			go.transform.RotateAround(point, axis, angle - actualAngle);
			usedID.Remove(ID);
			OnStopAnim(ID);
		}
	}
	#endregion
	#region staticAnimFunctions
	/////////////////////////////////////////////////////
	////////////////Static anim functions////////////////
	/////////////////////////////////////////////////////
	public static int ChangeAlphaTo (GameObject go, float fromAlpha, float toAlpha, float time) {
		return Instance.changeAlphaTo(go, fromAlpha, toAlpha, time);
	}
	public static int ChangeAlphaTo (GameObject go, float toAlpha, float time) {
		return Instance.changeAlphaTo(go, toAlpha, time);
	}
	
	public static int ChangeCameraOrtographicSize (Camera cam, float fromSize, float toSize, float time) {
		return Instance.changeCameraOrtographicSize(cam, fromSize, toSize, time);
	}
	public static int ChangeCameraOrtographicSize (Camera cam, float toSize, float time) {
		return Instance.changeCameraOrtographicSize(cam, toSize, time);
	}
	
	public static int ScaleFromTo (GameObject go, Vector3 fromScale, Vector3 toScale, float time) {
		return Instance.scaleFromTo(go, fromScale, toScale, time);
	}
	public static int ScaleTo (GameObject go, Vector3 toScale, float time) {
		return Instance.scaleTo(go, toScale, time);
	}
	
	public static int MoveFromTo (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time) {
		return Instance.moveFromTo(go, fromPosition, toPosition, time);
	}
	public static int MoveTo (GameObject go, Vector3 toPosition, float time) {
		return Instance.moveTo(go, toPosition, time);
	}
	public static int MoveTo (GameObject go, Vector3 toPosition, float time, float wait, bool waitOnStart) {
		return Instance.moveTo(go, toPosition, time, wait, waitOnStart);
	}

	public static int MoveLocalFromTo (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time) {
		return Instance.moveLocalFromTo(go, fromPosition, toPosition, time);
	}
	public static int MoveLocalTo (GameObject go, Vector3 toPosition, float time) {
		return Instance.moveLocalTo(go, toPosition, time);
	}

	public static int CurveMove (GameObject go, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		// This overload starts from the current world position, so only the curve parameters and
		// target are needed.
		return Instance.curveMove(go, go.transform.position, toPosition, time, deviation, direction);
	}
	public static int CurveMove (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		return Instance.curveMove(go, fromPosition, toPosition, time, deviation, direction);
	}

	public static int CurveLocalMove (GameObject go, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		return Instance.curveLocalMove(go, go.transform.localPosition, toPosition, time, deviation, direction);
	}
	public static int CurveLocalMove (GameObject go, Vector3 fromPosition, Vector3 toPosition, float time, float deviation, Vector3 direction) {
		return Instance.curveLocalMove(go, fromPosition, toPosition, time, deviation, direction);
	}

	public static int Rotate (GameObject go, Quaternion fromRotation, Quaternion toRotation, float time) {
		return Instance.rotate(go, fromRotation, toRotation, time);
	}
	public static int Rotate (GameObject go, Quaternion toRotation, float time) {
		// Starts from the current localRotation, which makes this a plain rotate-to.
		return Instance.rotate(go, go.transform.localRotation, toRotation, time);
	}

	public static int RotateTowardsToPoint (GameObject go, Vector3 axis, Vector3 relativePoint, float angle, float time) {
		// relativePoint is passed unchanged as the world-space pivot for RotateAround.
		return Instance.rotateTowardsToPoint(go, axis, relativePoint, angle, time);
	}

	#endregion
}
