/*
 * Turns global fog off only while this camera renders, then puts the previous fog setting back.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class DisableFogPerCamera : MonoBehaviour {
	
	private bool revertFogState = false;
	
	void OnPreRender() {
		this.revertFogState = RenderSettings.fog;
		RenderSettings.fog = false;
	}

	void OnPostRender() {
		RenderSettings.fog = this.revertFogState;
	}
}
