/*
 * A promo list button. A release while the promo view is shown plays a press animation: it scales
 * to 0.9 over 0.05 s and back to 1. Only after that animation ends does it open the app's store
 * page, and only if the app is not installed. The two phases are chained by matching AnimMaster's
 * stop-event IDs against the IDs this button stored.
 */
using UnityEngine;

[RequireComponent(typeof(ObserverColliderPMGUI))]
public class ValvitixMoreGamesButton : MonoBehaviour {

	private const float SCALE_TO_VALUE = 0.9f;
	private const float SCALE_SPEED = 0.1f;

    public TextMeshWrapper applicationDisplayName;
	public GameObject icon;
	public MGApp app;
	public ObserverColliderPMGUI collider;
	private ObserverTouchPMGUI touch;
	/// <summary>
	/// Static, so while any button's press animation runs, releases on every button are ignored
	/// until that press ends.
	/// </summary>
	private static bool clickRegistered = false;
	private int scaleUpId = -1;
	private int scaleDownId = -1;

	public string ApplicationName {
		get { return applicationDisplayName.Text;}
		set { applicationDisplayName.Text = value;}
	}
	public Texture Icon {
		get { return icon.renderer.material.mainTexture;}
		set { icon.renderer.material.mainTexture = value;}
	}

	private void Awake () {
		collider = GetComponent<ObserverColliderPMGUI>();
		collider.TouchDown += HandleTouchDown;
		collider.TouchUp += HandleTouchUp;
		AnimMaster.stopAnimationEvent += EndOfAnim;
	}

	// The event is static; a press cut short here would never reach the end that clears the flag.
	private void OnDestroy () {
		AnimMaster.stopAnimationEvent -= EndOfAnim;
		if (scaleDownId != -1 || scaleUpId != -1) clickRegistered = false;
	}

	private void HandleTouchDown( ObserverTouchPMGUI touch ) {
		this.touch = touch;
	}
	
	private void HandleTouchUp( ObserverTouchPMGUI touch) {
		if (AMMoreGamesProvider.IsShowed) {
			if (!clickRegistered) RegisterClick();
		}
	}
	
	
	private void ClickHandle() {
		if (!PluginManager.AppIsInstalled(app.Appid)) {
				PluginManager.DisplayAppInStore (app.Appid);
		} else {
			if (Logger.DEBUG) Logger.Log("PROMO LOG APP " + app.Name + " is installed");
		}
	}

	private void RegisterClick () {
		clickRegistered = true;
		scaleDownId = AnimMaster.ScaleTo(gameObject, new Vector3(SCALE_TO_VALUE, SCALE_TO_VALUE, 1), 0.05f);
	}

	/// <summary>
	/// Every button receives every finished animation's ID, so each compares against its own stored
	/// IDs. A value of -1 marks that no phase is pending.
	/// </summary>
	private void EndOfAnim (int id) {
		if (scaleDownId == id) {
			scaleUpId = AnimMaster.ScaleTo(gameObject, Vector3.one, 0.05f);
			scaleDownId = -1;
		} else if (scaleUpId == id) {
			ClickHandle();
			scaleUpId = -1;
			clickRegistered = false;
		}
	}
}
