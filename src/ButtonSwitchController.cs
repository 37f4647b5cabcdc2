/*
 * Drives a two-state toggle whose progress value runs from 0 (off) to 1 (on) and blends one
 * transform's z rotation, another's local position and two text labels' colors. Switch either
 * applies the end value at once or starts a coroutine that moves the value a little each fixed
 * update. Awake must run before Switch so the rotation angles exist.
 */
using UnityEngine;
using System.Collections;

public class ButtonSwitchController : MonoBehaviour {
	public bool state;
	
	public Transform rotateObject;
	public Transform moveObject;
	
	public float animSpeed=5;
	
	public Vector3 positionON;
	public Vector3 positionOFF;
	
	
	public exSpriteFont txtON;
	public exSpriteFont txtOFF;
	public bool useBackgroundColorToColorON;
	public Color txtColorON;
	public Color txtColorOFF;
	
	float step;
	
	Vector3 targetRot;
	float rotateFactorON;
	float rotateFactorOFF;
	
	// Use this for initialization
	void Awake() {
		targetRot=(rotateObject.localRotation).eulerAngles;
		rotateFactorON = targetRot.z;
		// The off angle sits half a turn from the starting angle; a starting z of 30 gives 210 for
		// off.
		rotateFactorOFF=rotateFactorON+180;
	}
	
	
	public void Switch(bool switchState, bool now){
		// Halting any running animation first keeps two coroutines from pushing step in opposite
		// directions.
		StopCoroutine("Anim");
		state=switchState;
		
		// Coroutines cannot start on an inactive object, so the end value is applied directly
		// then.
		if(now||!gameObject.activeInHierarchy){
			if(state)
				step=1;
			else
				step=0;
			SetAnim(step);
		}else{
			StartCoroutine("Anim");
		}
	}
	
	IEnumerator Anim(){
		if(state){
			do{
				// Each fixed update adds animSpeed hundredths; the default 5 gives 0.05, about 20
				// steps from 0 to 1, starting from wherever step already is.
				step+=animSpeed*0.01f;
				SetAnim(step);
				yield return new WaitForFixedUpdate();
			}while(step<1);
		
			step=1;
		}else{
			do{
				step-=animSpeed*0.01f;
				SetAnim(step);
				yield return new WaitForFixedUpdate();
			}while(step>0);
			
			step=0;
		}
		
		
	}
	
	void SetAnim(float factor){
		targetRot.z=Mathf.Lerp(rotateFactorOFF, rotateFactorON, factor);
		rotateObject.localRotation=Quaternion.Euler(targetRot);
		
		moveObject.localPosition=Vector3.Lerp(positionOFF, positionON, factor);
		
		Color newColor;
		
		newColor= Color.Lerp(txtColorOFF, useBackgroundColorToColorON?GameManager.Instance.backgroundColor:txtColorON, factor);
		txtON.botColor=newColor;
		txtON.topColor=newColor;
		
		// This blend runs opposite to the one above, so one label fades toward the on color while
		// the other fades toward the off color.
		newColor= Color.Lerp(useBackgroundColorToColorON?GameManager.Instance.backgroundColor:txtColorON, txtColorOFF, factor);
		txtOFF.botColor=newColor;
		txtOFF.topColor=newColor;
		
	}
}
