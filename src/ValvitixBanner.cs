/*
 * Shows a full-screen ad image and a small banner through its own camera, loading them from
 * Resources by a cycling number and placing banners from reference-pixel rectangles scaled to the
 * detected device and orientation. Awake sizes the camera and screen quad, then hides everything,
 * and the object survives scene loads. While a button or touch is held, Update raycasts against
 * layer 31 and closes the ad on a hit. SeqAction steps cyclically through parsed digit strings to
 * choose an ad, and LightsOn and LightsOff fade a dark overlay.
 */
using UnityEngine;
using System.Collections;

public class ValvitixBanner : MonoBehaviour {
	public delegate void ValvitixBannerDelegate();
	/// <summary>
	/// Raised after a tap on the close button or the full-screen image; a small-banner tap closes
	/// without raising it.
	/// </summary>
	public event ValvitixBannerDelegate EndOfFullscreenAdEvent;
	
	void OnEndOfFullscreenAd() {
		if (EndOfFullscreenAdEvent != null) {
			EndOfFullscreenAdEvent();
		}
	}
	
	private enum TYPE {FULLSCREEN, BANNER, POP_UP};
	
	public const string FULLSCREEN_PREFIX = "FullScreen_";
	public const string BANNER_PREFIX = "Banner_";
	
	private const float IPAD_WIDTH			= 1024;
	private const float IPAD_HEIGHT			= 768;
	private const float IPHONE_WIDTH		= 480;
	private const float IPHONE_HEIGHT		= 320;
	
	public string ValvitixPopUpTitle			= "ValvitixPopUpTitle";
	public string ValvitixPopUpText			= "ValvitixPopUpText";
	
	public Camera							ValvitixCamera;
	public GameObject						ValvitixFullScreenBanner;
	public GameObject						ValvitixSmallBanner;
	public GameObject						ValvitixSmallBannerTopLeftPoint;
	public GameObject						ValvitixCloseButton;
	public GameObject						ValvitixScreen;
	public GameObject						TopLeftPoint;
	public GameObject						Lights;
	
	public const int						maxFullscreen			= 9;
	public const int						maxBanners				= 5;
	
	/// <summary>
	/// Banner rectangles are divided by this pixel size, which SetScreenSize replaces to match the
	/// device and orientation.
	/// </summary>
	private float							actWidth				= IPHONE_WIDTH;
	private float							actHeight				= IPHONE_HEIGHT;
	private int								bannerCounter			= 1;
	private int								fullscreenCounter		= 1;
	
	/// <summary>
	/// Any value other than whatever fixes the full-screen image to its ordinal plus one; for
	/// example, CB is 2, so FullScreen_3 is loaded.
	/// </summary>
	public InterestitialProvider			interestitialProvider	= InterestitialProvider.whatever;
	
	public bool								landscapeOrientation	= true;
	
	/// <summary>
	/// Looks the component up in the scene on first use and caches it, giving null while none
	/// exists.
	/// </summary>
	public static ValvitixBanner Instance { 
		get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(ValvitixBanner)) as ValvitixBanner;
				if(instance == null) {
					return null;
				}
			}
			return instance;
		}
	}
	private static ValvitixBanner instance;
	
	Vector3 position;
	
	/// <summary>
	/// In the editor DiscoverDeviceType returns early, so this keeps its serialized value there.
	/// </summary>
	public DeviceType actDeviceType;
	
	/// <summary>
	/// Latch so that one press triggers only one hit action; it is cleared when the mouse button is
	/// released.
	/// </summary>
	bool buttonHitted					= false;
	public bool ValvitixBannersOn;
	
	public string moreScreenSeqString;
	public string backgroundSeqString;
	public string mainMenuSeqString;
	
	/// <summary>
	/// These stay null until UpdateSequences runs, which must happen before any SeqAction call.
	/// </summary>
	private int[] moreScreenSeq;
	private int[] backgroundSeq;
	private int[] mainMenuSeq;
	
	private int moreScreenSeqPos 		= 0;
	private int backgroundSeqPos		= 0;
	private int mainMenuSeqPos			= 0;
	
	public BubblesManager bubbleManager;
	
	public enum SEQ_TYPE {MORE_SCREEN, MAIN_MENU, BACKGROUND};
	public enum DeviceType {IPAD2, IPAD3, IPHONE3GS, IPHONE4};
	public enum InterestitialProvider {AM, RM, CB, PH, IA, MP, MM, BP, AL, whatever};
	
	/// <summary>
	/// Device detection must come before SetScreenSize, which picks scales by device type; the
	/// close call then hides all ad objects at startup.
	/// </summary>
	void Awake() {
		DiscoverDeviceType();
		SetScreenSize();
		
		DontDestroyOnLoad(gameObject);
		
		CloseButtonClicked();
	}
	
	/// <summary>
	/// Raycasts on every frame the button is held; the release frame falls to the else branch and
	/// clears the latch.
	/// </summary>
	void Update() {
		if (Input.GetMouseButton(0) == true) {
			CreateRayCastOnButton();
		} else if (Input.GetMouseButtonUp(0) == true){
			buttonHitted = false;
		}
	}
	
	/// <summary>
	/// Builds the resource path from the number, so 3 gives FullScreen/FullScreen_3. The banner
	/// texture is also offset into an atlas cell and scaled vertically to 0.675.
	/// </summary>
	void LoadGraphics(TYPE actType, int number) {
		switch(actType) {
			case TYPE.FULLSCREEN:
				ValvitixFullScreenBanner.renderer.material.mainTexture = (Texture)Resources.Load("PluginManager/ValvitixBannerGraphics/FullScreen/FullScreen_" + number.ToString());
	            break;
			
			case TYPE.BANNER:
				ValvitixSmallBanner.renderer.material.mainTexture = (Texture)Resources.Load("PluginManager/ValvitixBannerGraphics/Banner/Banner_" + number.ToString());
				ValvitixSmallBanner.renderer.material.mainTextureOffset	= TextureOperations.TilingToAtlasElementOfType(TextureOperations.GraphicsComponent.SmallBanner);
				ValvitixSmallBanner.renderer.material.mainTextureScale 	= new Vector2(1, 0.675f);
				break;
		}
		
	}
	
	void SetFullScreenBkg() {
		
	}
	
	/// <summary>
	/// SetBanners(true) first hides every ad object, then only the full-screen one is shown. The
	/// counter wraps before use, so images run 1 to 9 and back to 1.
	/// </summary>
	public void ShowFullScreen() {
		Logger.Log("ShowFullScreen");
		
		SetBanners(true);
		if(fullscreenCounter>maxFullscreen) {
			fullscreenCounter = 1;
		}
		
		ValvitixFullScreenBanner.SetActiveRecursively(true);
		
		if(interestitialProvider == InterestitialProvider.whatever) {
			LoadGraphics(TYPE.FULLSCREEN, fullscreenCounter);
		} else {
			LoadGraphics(TYPE.FULLSCREEN, (int)interestitialProvider + 1);
		}
		
		fullscreenCounter++;
	}
	
	public void ShowSmallBanner() {
		Logger.Log("ShowSmallBanner");
		
		// Rectangles are left, top, width and height in reference pixels; landscape iPhone places
		// a 320 by 50 banner 80 from the left and 270 from the top.
		if(landscapeOrientation) {
			if(actDeviceType==DeviceType.IPAD2 || actDeviceType==DeviceType.IPAD3) {
				ShowSmallBannerWithSpecificPosition(20, 350, 728, 90);
			} else {
				ShowSmallBannerWithSpecificPosition(80, 270, 320, 50);
			}
		} else {
			if(actDeviceType==DeviceType.IPAD2 || actDeviceType==DeviceType.IPAD3) {
				ShowSmallBannerWithSpecificPosition(20, 934, 728, 90);
			} else {
				ShowSmallBannerWithSpecificPosition(0, 430, 320, 50);
			}
		}	
	}
	
	/// <summary>
	/// Divides by actWidth and actHeight and negates top so it grows downward; on landscape iPhone,
	/// left 80 and top 270 become about 0.167 and -0.844.
	/// </summary>
	public void ShowSmallBannerWithSpecificPosition(float left, float top, float width, float height) {
		SetBanners(true);
		if(bannerCounter>maxBanners) { 
			bannerCounter = 1;
		}
		
		ValvitixSmallBannerTopLeftPoint.SetActiveRecursively(true);
		ValvitixSmallBannerTopLeftPoint.transform.localPosition = new Vector3(left/actWidth, -(top)/actHeight, ValvitixSmallBanner.transform.localPosition.z);
		ValvitixSmallBannerTopLeftPoint.transform.localScale = new Vector3(width/actWidth, height/actHeight, ValvitixSmallBannerTopLeftPoint.transform.localScale.z);
		
		LoadGraphics(TYPE.BANNER, bannerCounter);
		bannerCounter++;
	}
	
	/// <summary>
	/// Hides every ad object, the full-screen image included, not just the banner.
	/// </summary>
	public void HideSmallBanner() {
		Logger.Log("HideSmallBanner");
		SetBanners(false);
	}
	
	public void ShowPopUp() {
		Logger.Log("Valvitix ShowPopUp");
	}
	
	public void Sequencer() {
		
	}
	
	/// <summary>
	/// Gives the screen quad the screen's width-to-height ratio (1024/768 gives 2.667 against 2)
	/// and stores the pixel size, swapped for portrait.
	/// </summary>
	void SetScreenSize() {
		if(landscapeOrientation) {
			ValvitixCamera.orthographicSize = 1;
			if(actDeviceType==DeviceType.IPAD2 || actDeviceType==DeviceType.IPAD3) {
				ValvitixScreen.transform.localScale = new Vector3(2.6666667f, 2.0f, 0.1f);
				
				actWidth = IPAD_WIDTH;
				actHeight = IPAD_HEIGHT;
			} else if(actDeviceType==DeviceType.IPHONE3GS || actDeviceType==DeviceType.IPHONE4) {
				ValvitixScreen.transform.localScale = new Vector3(3.0f, 2.0f, 0.1f);
				
				actWidth = IPHONE_WIDTH;
				actHeight = IPHONE_HEIGHT;
			}
		} else if(landscapeOrientation==false) {
			ValvitixCamera.orthographicSize = 1.5f;
			if(actDeviceType==DeviceType.IPAD2 || actDeviceType == DeviceType.IPAD3) {
				ValvitixScreen.transform.localScale = new Vector3(2.0f, 2.6666667f, 0.1f);
				
				actWidth = IPAD_HEIGHT;
				actHeight = IPAD_WIDTH;
			} else if(actDeviceType==DeviceType.IPHONE3GS || actDeviceType==DeviceType.IPHONE4) {
				ValvitixScreen.transform.localScale = new Vector3(2.0f, 3.0f, 0.1f);
				
				actWidth = IPHONE_HEIGHT;
				actHeight = IPHONE_WIDTH;
			}
		}
	}
	
	/// <summary>
	/// Only records status; whatever its value, all three ad objects are deactivated and the screen
	/// renderer is switched off, so callers re-enable what they show.
	/// </summary>
	void SetBanners(bool status) {
		Logger.Log("SetBanners: " + status);
		
		ValvitixBannersOn = status;
		
		ValvitixSmallBanner.SetActiveRecursively(false);
		ValvitixFullScreenBanner.SetActiveRecursively(false);
		ValvitixSmallBannerTopLeftPoint.SetActiveRecursively(false);
		
		ValvitixScreen.renderer.enabled = false;
		
	}

	void CloseButtonClicked() {
		
		Logger.Log("CloseButtonClicked");
		
		SetBanners(false);
		
	}
	
	void BannerClicked() {
		if (Application.isEditor == true) {
			
			Logger.Log("BannerClicked in Editor");
			
			CloseButtonClicked();
			
		} else {
			
			Logger.Log("BannerClicked but not in editor");
			
			CloseButtonClicked();
			
		}
	}
	
	/// <summary>
	/// Stops any running fade by name before starting a new one, which is why the string overload
	/// of StartCoroutine is used.
	/// </summary>
	public void LightsOn()
    {
        StopCoroutine("ChangeCameraAlpha");
		StartCoroutine("ChangeCameraAlpha", true);	
    }

    public void LightsOff()
    {
        StopCoroutine("ChangeCameraAlpha");
		StartCoroutine("ChangeCameraAlpha", false);	
    }

    /// <summary>
    /// With show false, alpha rises from 0 toward 0.47 and stops at 0.4 or more, since the lerp
    /// only nears its target. With show true, it aims at -0.07 so it reaches 0 in finite time. Each
    /// frame closes deltaTime*3 of the gap, about 5% at 60 fps.
    /// </summary>
    private IEnumerator ChangeCameraAlpha(bool show)
    {
        Color camColor = Color.black; 
        if (!show)
        {
            camColor.a = 0.0f;
            while (camColor.a < 0.4f)
            {
                camColor.a = Mathf.Lerp(camColor.a, 0.47f, Time.deltaTime * 3);
                Lights.renderer.material.color = camColor;
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            camColor = Lights.renderer.material.color;
            while (camColor.a > 0.0f)
            {
                camColor.a = Mathf.Lerp(camColor.a, -0.07f, Time.deltaTime * 3);
                if (camColor.a < 0) camColor.a = 0;
                Lights.renderer.material.color = camColor;
                yield return new WaitForEndOfFrame();
            }
           
        }
    }
	
	/// <summary>
	/// Call after setting the three strings; re-parsing does not reset the positions.
	/// </summary>
	public void UpdateSequences() {	
		moreScreenSeq 	= SeqReader(moreScreenSeqString);
		backgroundSeq	= SeqReader(backgroundSeqString);
		mainMenuSeq		= SeqReader(mainMenuSeqString);
	}
	
	/// <summary>
	/// Each character becomes its numeric value, so "1043" gives 1, 0, 4, 3. A non-digit gives -1,
	/// which reaches SeqAction's default case, and an empty string gives an empty array.
	/// </summary>
	int[] SeqReader(string sequence) {
		char[] tempChar;
		
		tempChar = sequence.ToCharArray();
		int[] returnSeq 		= new int[tempChar.Length];
		for(int i=0; i<tempChar.Length; i++) {
			returnSeq[i] 		= (int)char.GetNumericValue(tempChar[i]);
		}
		
		return returnSeq;
	}
	
	/// <summary>
	/// Wraps the position before reading and advances it after, so "10" plays 1, 0, 1, 0. The
	/// sequence must not be empty, since index 0 is read after wrapping.
	/// </summary>
	public void SeqAction(SEQ_TYPE actType) {
		switch(actType) {
			case SEQ_TYPE.MAIN_MENU:
				if(mainMenuSeqPos>=mainMenuSeq.Length) mainMenuSeqPos = 0;
				SeqAction(actType, (mainMenuSeqPos), mainMenuSeq);
				mainMenuSeqPos++;
				break;
			
			case SEQ_TYPE.BACKGROUND:
				if(backgroundSeqPos>=backgroundSeq.Length) backgroundSeqPos = 0;
				SeqAction(actType, (backgroundSeqPos), backgroundSeq);
				backgroundSeqPos++;
				break;
			
			case SEQ_TYPE.MORE_SCREEN:
				if(moreScreenSeqPos>=moreScreenSeq.Length) moreScreenSeqPos = 0;
				SeqAction(actType, (moreScreenSeqPos), moreScreenSeq);
				moreScreenSeqPos++;
				break;
		}
		
	}
	
	/// <summary>
	/// Values 1, 4 and any unlisted value show the full-screen image, except that 4 and unlisted
	/// values skip the more screen. 2 only logs through ShowPopUp, and 0, 3 and 5 only log.
	/// </summary>
	void SeqAction(SEQ_TYPE actType, int actPos, int[] intSeq) {
		int actNumber  = intSeq[actPos];
		
		switch(actNumber) {
			case 0:
				Logger.Log("!!!\tBanner Off");
				break;
			
			case 1:
				Logger.Log("!!!\tRevMob fullScreen");
				ShowFullScreen();
				break;
			
			case 2:
				Logger.Log("!!!\tRevMob popUp");
				ShowPopUp();
				break;
			
			case 3:
				Logger.Log("!!!\tChartboost MoreScreen");
				break;
			
			case 4:
				Logger.Log("!!!\tRevMob AdLink");
				if(actType != SEQ_TYPE.MORE_SCREEN) {
					ShowFullScreen();	
				}
				break;
			
			case 5:
				Logger.Log("!!!\tChartboost Interstitial");
				break;
			
			default:
				Logger.Log("!!!\tDefault: RevMob AdLink");
				if(actType != SEQ_TYPE.MORE_SCREEN) {
					ShowFullScreen();
				}
				break;
		}
	}
	
	/// <summary>
	/// Matches either dimension so both orientations work; for example, 640 by 960 gives IPHONE4.
	/// Other sizes leave actDeviceType as it was.
	/// </summary>
	public void DiscoverDeviceType() {
		int tempWidth = Screen.width;
		int tempHeight = Screen.height;
		
		if (Application.isEditor == true) {
			return;
		}
		
		if(tempWidth==480 || tempHeight==480) {
			actDeviceType = DeviceType.IPHONE3GS;
		} else if(tempWidth==960 || tempHeight==960) {
			actDeviceType = DeviceType.IPHONE4;
		} else if(tempWidth==1024 || tempHeight==1024) {
			actDeviceType = DeviceType.IPAD2;
		} else if(tempWidth==2048 || tempHeight==2048) {
			actDeviceType = DeviceType.IPAD3;
		}
	}
	
	// screen mouse position
	Vector2 GetScreenMousePosition() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(Input.touchCount>0) {
				return new Vector2(Input.touches[0].position.x, Input.touches[0].position.y);
			}
		}
		
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	Vector3 GetMousePosition() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if(Input.touchCount>0) {
				return camera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 10));
			}
		}
		
		return camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
	}
	
	
    /// <summary>
    /// Casts from ValvitixCamera up to its far plane against layer 31 only. The small banner is
    /// detected through its top-left point object.
    /// </summary>
    public void CreateRayCastOnButton()
    {
		RaycastHit		hit 			= new RaycastHit();
		
		Ray 			ray 			= new Ray ();

		position = GetScreenMousePosition();
	
		ray = ValvitixCamera.ScreenPointToRay (position);
		
		if (buttonHitted == false)
		{
			if (Physics.Raycast (ray, out hit, ValvitixCamera.far, 1 << 31)) 
			{
				if (hit.collider.gameObject.Equals (ValvitixCloseButton))
				{
					Logger.Log ("ValvitixBanners: CloseButton hit");
					buttonHitted = true;
					CloseButtonClicked();
					OnEndOfFullscreenAd();
				}
				else if (hit.collider.gameObject.Equals (ValvitixFullScreenBanner))
				{
					Logger.Log ("ValvitixBanners: FullScreenBanner hit");
					buttonHitted = true;
					BannerClicked();
					OnEndOfFullscreenAd();
				}
				else if (hit.collider.gameObject.Equals (ValvitixSmallBannerTopLeftPoint))
				{
					Logger.Log ("ValvitixBanners: SmallBanner hit");
					buttonHitted = true;
					BannerClicked();
				}
			
			}
		}
	}
}
