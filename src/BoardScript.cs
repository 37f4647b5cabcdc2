/*
 * Shows and hides a board made of child GUI animations, an optional background renderer, circles
 * and coins. Awake caches these children, gives circles their starting sizes and coins the value
 * -1, then calls Hide. Show and Hide act only when the status actually changes, so repeated calls
 * do nothing. Show turns the toDisable object back on, registers the circles with CircleManager,
 * resets the coins, plays the animations and brings in the background. Hide reverses this and
 * unregisters the circles.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Board script.
/// Manages only hud and background appearing
/// </summary>
public class BoardScript : MonoBehaviour {
    /// <summary>
    /// Status of the board.
    /// </summary>
    public enum Status
    {
        visible,
        invisible
    };
    public float backgroundAlpha = 0.75f;
    public float backgroundSpeed = 3.0f;
    public Status status;
    public GameObject toDisable;
    public Renderer background;
    public CircleScript firstCircle;

    private Transform trans;
    private float positionZ;
    private GuiAnim[] anims;
    private CircleScript[] circles;
    private CoinScript[] coins;
    private Material backgroundMaterial;

    /// <summary>
    /// Awake this instance.
    /// Init hud and backgound, hide them and init coins and circles with default value
    /// </summary>
    void Awake(){
        trans = transform;
        // The world z is stored before the local position is reset to zero.
        positionZ = trans.position.z;
        trans.localPosition = Vector3.zero;

        anims = GetComponentsInChildren<GuiAnim>();
        if(background != null){
            backgroundMaterial = background.material;
            background.enabled = false;
        }
        circles = GetComponentsInChildren<CircleScript>();
        for(int i = 0; i < circles.Length; i++){
            // The diameter is twice the x scale of the circle's scaled transform, so a scale of
            // 1.5 gives a diameter of 3.
            float diameter = circles[i].scalledTrans.localScale.x * 2;
            circles[i].Init(diameter, circles[i].id, false);
        }
        coins = GetComponentsInChildren<CoinScript>();
        for(int i = 0; i < coins.Length; i++){
            coins[i].Init(-1);
        }
        // Hide only acts while status is visible, which is the enum's default value of 0.
        Hide(false);
    }

	/// <summary>
	/// Visiteds the circles.
	/// </summary>
	/// <returns>The circles.</returns>
	public int VisitedCircles(){
		int count = 0;
		for(int i = 0; i < circles.Length; i++){
			// Circles with id -2 or -3 are never counted, even when they were visited.
			if(circles[i].itWasVisited && circles[i].id != -2 && circles[i].id != -3){
				count += 1;
			}
		}
		return count;
	}

    /// <summary>
    /// Registers the circles.
    /// </summary>
    public void RegisterCircles(){
        for(int i = 0; i < circles.Length; i++){
            // Each circle is unregistered, re-initialized with its stored diameter and id, and
            // then registered again.
            CircleManager.Instance.UnregisterCircle(circles[i]);
            circles[i].Init(circles[i].diameter, circles[i].id, false);
            CircleManager.Instance.RegisterCircle(circles[i]);
        }
    }

    /// <summary>
    /// Unregisters the circles.
    /// </summary>
    public void UnregisterCircles(){
        for(int i = 0; i < circles.Length; i++){
            circles[i].circleCollider.enabled = false;
            CircleManager.Instance.UnregisterCircle(circles[i]);
        }
    }

    /// <summary>
    /// Show this instance.
    /// Shows hud and background
    /// </summary>
    public void Show(bool showGuiAnimImmediately = false){
        if(status == Status.invisible){
            status = Status.visible;
            // Clears touched buttons before the board appears.
            TouchObserver.Instance.ClearAllTouchedButtons();
            toDisable.SetActive(true);
            RegisterCircles();

            for(int i = 0; i < coins.Length; i++){
                coins[i].Init(-1);
            }

            foreach(GuiAnim anim in anims){
                if(showGuiAnimImmediately){
                    anim.ShowWithoutAnim();
                }else{
                    anim.Show();
                }
            }
            if(background != null){
                // On devices without the visualeffects quality, the background appears at once at
                // backgroundAlpha. Otherwise it fades in.
                if(DeviceQuality.Instance.GetDeviceQulaityType() != DeviceQuality.DeviceQualityType.visualeffects){
                    Color col = GameManager.Instance.backgroundColor;
                    col.a = backgroundAlpha;
                    backgroundMaterial.color = col;
                    background.enabled = true;
                }else{
                    // Stopping the coroutine by name first means only one fade runs when Show is
                    // called again.
                    StopCoroutine("ShowBackground");
                    StartCoroutine("ShowBackground");
                }
            }
        }
    }

    private IEnumerator ShowBackground(){
        Color col = GameManager.Instance.backgroundColor;
        col.a = 0.0f;
        backgroundMaterial.color = col;
        background.enabled = true;
        do{
            // Each frame alpha moves 0.05 × backgroundSpeed of the remaining gap. With speed 3 and
            // a target of 0.75, the first frame gives 0 + 0.75 × 0.15 = 0.1125. The loop stops
            // within 0.05 of the target, and the alpha is then set to the exact target.
            col.a = Mathf.Lerp(col.a, backgroundAlpha, 0.05f * backgroundSpeed);
            backgroundMaterial.color = col;
            yield return new WaitForEndOfFrame();
        }while(Mathf.Abs(backgroundAlpha - col.a) >= 0.05f);
        col.a = backgroundAlpha;
        backgroundMaterial.color = col;
    }

    /// <summary>
    /// Hide this instance.
    /// Hide hud and background
    /// </summary>
    public void Hide(bool hideGuiAnimImmediately = false){
		if(status == Status.visible) {
			status = Status.invisible;
			toDisable.SetActive (false);
			UnregisterCircles ();

			foreach (GuiAnim anim in anims) {
				if (hideGuiAnimImmediately) {
					anim.HideImmediately ();
				} else {
					anim.Hide ();
				}
			}
			if (background != null) {
				background.enabled = false;
			}
		}
    }
}
