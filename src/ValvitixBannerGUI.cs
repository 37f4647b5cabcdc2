/*
 * Draws a column of IMGUI test buttons at the top left. Each button calls the ValvitixBanner
 * instance to show a banner type or to run a sequence test.
 */
using UnityEngine;


public class ValvitixBannerGUI : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnGUI()
    {

        float offset_y = 5;
        float offset_x = 5;
        // Buttons double to 320x80 when either screen side reaches 960. Otherwise they are 160x40.
        float button_w = (Screen.width >= 960 || Screen.height >= 960) ? 320:160;
        float button_h = (Screen.width >= 960 || Screen.height >= 960) ? 80:40;
        // A row spacing of button height plus 10 places the five buttons at y = 5, 95, 185, 275,
        // 365 on large screens.
        float offset_h = button_h+10;
		if (GUI.Button(new Rect(offset_x, offset_y, button_w, button_h), "ValvitixFullScreen"))
        {

			ValvitixBanner.Instance.ShowFullScreen();
		}

        // The assignment inside the Rect moves offset_y down one row before each later button is
        // drawn.
        if (GUI.Button(new Rect(offset_x, offset_y = offset_y + offset_h, button_w, button_h), "ValvitixSmallBanner"))
        {

			ValvitixBanner.Instance.ShowSmallBanner();
		}

        if (GUI.Button(new Rect(offset_x, offset_y = offset_y + offset_h, button_w, button_h), "ValvitixShowPopUp"))
        {

			ValvitixBanner.Instance.ShowPopUp();
		}

         if (GUI.Button(new Rect(offset_x, offset_y = offset_y + offset_h, button_w, button_h), "ShowSmallBannerWithSpecificPosition"))
        {

			ValvitixBanner.Instance.ShowSmallBannerWithSpecificPosition(100f, 175f, 320f, 50f);
		}
        if (GUI.Button(new Rect(offset_x, offset_y = offset_y + offset_h, button_w, button_h), "Sequence test (122333444455555)"))
        {
            
            // All three sequence fields get the digit string shown in the button label.
            ValvitixBanner.Instance.moreScreenSeqString     = "122333444455555";
            ValvitixBanner.Instance.backgroundSeqString     = "122333444455555";
            ValvitixBanner.Instance.mainMenuSeqString 		 = "122333444455555";
            ValvitixBanner.Instance.UpdateSequences();
            ValvitixBanner.Instance.SeqAction(ValvitixBanner.SEQ_TYPE.MAIN_MENU);
        }
    }
	
}
