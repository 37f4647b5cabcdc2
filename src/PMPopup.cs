/*
 * Draws a two-button modal popup with IMGUI. StartPMPopup stores the text, turns drawing on and
 * raises DisableAllTouchesEvent; OnGUI then draws each frame, and a click raises
 * EnableAllTouchesEvent, stops drawing and raises ClickButtonEvent with that button's label.
 * Initialize must run first, since it sets the skin and rectangles.
 */
using UnityEngine;

public class PMPopup : MonoBehaviour
{
	public event AdAction DisableAllTouchesEvent;

	public event AdAction EnableAllTouchesEvent;

	public event AdActionString ClickButtonEvent;

	private void OnDisableAllTouches()
	{
		if (this.DisableAllTouchesEvent != null)
		{
			this.DisableAllTouchesEvent();
		}
	}

	private void OnEnableAllTouches()
	{
		if (this.EnableAllTouchesEvent != null)
		{
			this.EnableAllTouchesEvent();
		}
	}

	private void OnClickButton(string button)
	{
		if (this.ClickButtonEvent != null)
		{
			this.ClickButtonEvent(button);
		}
	}

	public virtual void Initialize(Transform parent)
	{
		if (parent != null)
		{
			base.transform.parent = parent;
		}
		this.PrepareParameters();
	}

	public virtual void ShowPMPopup(string title, string message, string[] buttons)
	{
		this.StartPMPopup(title, message, buttons);
	}

	protected void StartPMPopup(string title, string message, string[] buttons)
	{
		this.popupParams.title = title;
		this.popupParams.message = message;
		this.popupParams.buttons = buttons;
		this.usePMPopup = true;
		this.OnDisableAllTouches();
	}

	protected void PrepareParameters()
	{
		if (Logger.DEBUG)
		{
			Logger.Log("ACHTUNG PreparePMPopupParameters");
		}
		// Both sides must exceed 1000 pixels to get the big layout and retina skin.
		if (Screen.width > 1000 && Screen.height > 1000)
		{
			this.bigPopup = true;
		}
		else
		{
			this.bigPopup = false;
		}
		float width;
		float height;
		if (this.bigPopup)
		{
			width = 600f;
			height = 300f;
			this.popupSkin = (GUISkin)Resources.Load("PluginManager/NativeIOS7Skin/NativeIOS7Skin_retina");
		}
		else
		{
			width = 300f;
			height = 150f;
			this.popupSkin = (GUISkin)Resources.Load("PluginManager/NativeIOS7Skin/NativeIOS7Skin");
		}
		this.PreparePopupRects(width, height);
	}

	/// <summary>
	/// For 300 by 150 on a 640 by 960 screen: the box is at (170, 405), margin 3, buttons at x 173
	/// and 321.5, y 507, each 145.5 by 45, and the label starts at y 435 with height 507 - 405 - 30
	/// - 6 = 66.
	/// </summary>
	private void PreparePopupRects(float width, float height)
	{
		if (Logger.DEBUG)
		{
			Logger.Log("ACHTUNG PreparePopupRects");
		}
		float centerX = (float)(Screen.width / 2);
		float centerY = (float)(Screen.height / 2);
		this.box = new Rect(centerX - width / 2f, centerY - height / 2f, width, height);
		float margin = width * 0.01f;
		this.buttonRects = new Rect[2];
		this.buttonRects[0] = new Rect(this.box.x + margin, this.box.y + height * 0.7f - margin, width * 0.5f - 1.5f * margin, height * 0.3f);
		this.buttonRects[1] = new Rect(centerX + margin / 2f, this.box.y + height * 0.7f - margin, width * 0.5f - 1.5f * margin, height * 0.3f);
		float labelHeight = this.buttonRects[0].y - this.box.y - height * 0.2f - 2f * margin;
		this.label = new Rect(this.box.x + margin, this.box.y + height * 0.2f, width - margin, labelHeight);
	}

	private void OnGUI()
	{
		if (!this.usePMPopup)
		{
			return;
		}
		GUI.skin = this.popupSkin;
		GUI.Box(this.box, this.popupParams.title);
		GUI.Label(this.label, this.popupParams.message);
		// buttons must hold at least two labels; the clicked label is what listeners receive.
		if (GUI.Button(this.buttonRects[0], this.popupParams.buttons[0]))
		{
			this.OnEnableAllTouches();
			this.usePMPopup = false;
			this.OnClickButton(this.popupParams.buttons[0]);
		}
		if (GUI.Button(this.buttonRects[1], this.popupParams.buttons[1]))
		{
			this.OnEnableAllTouches();
			this.usePMPopup = false;
			this.OnClickButton(this.popupParams.buttons[1]);
		}
		// Clearing the skin keeps it from affecting other OnGUI code.
		GUI.skin = null;
	}

	private bool usePMPopup;

	private bool bigPopup;

	private GUISkin popupSkin;

	private Rect box;

	private Rect label;

	private Rect icon;

	private Rect[] buttonRects;

	private PMPopup.PopupParams popupParams;

	private struct PopupParams
	{
		public string title;

		public string message;

		public string[] buttons;
	}
}
