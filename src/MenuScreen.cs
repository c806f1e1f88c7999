/*
 * Draws one menu screen with Unity's immediate-mode GUI: drifting cloud GUITextures and a header
 * created once in Start, a touch-scrolled view whose contents other classes draw through the two
 * events, an optional modal dialog, and a bobbing store arrow. When a dialog is open, each OnGUI
 * pass draws it, then raises OnNonScrollViewGUI, then wraps OnScrollViewGUI in a scroll view
 * driven by a smoothed window of recent touch deltas. The handleTap argument tells subscribers
 * whether a touch may count as a tap. It is false while a dialog is open, or when a finger lifted
 * after dragging too far. A dialog opened through the public ShowDialog stays up until one of its
 * buttons is pressed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;

public class MenuScreen : MonoBehaviour {

	/// <summary>
	/// Scaled distance between a touch's start and end above which lifting the finger counts as a
	/// drag rather than a tap.
	/// </summary>
	private const float MoveDelta = 300;

	public GUISkin menuSkin;
    public Texture2D background;

	public List<MenuCloud> clouds;

	public float cloudsSize;

	public MenuText header;

	public delegate void MenuScreenEventHandler(bool handleTap);
	public event MenuScreenEventHandler OnScrollViewGUI;
	public event MenuScreenEventHandler OnNonScrollViewGUI;

	public Rect scrollViewRect;
	public float scrollHeight;

	public Texture storeArrow;

	private float arrowY = 65;
	/// <summary>
	/// Bounce counter for the store arrow, stepped by arrowUpDown each GUI pass and drawn as an
	/// offset of arrowDelta/8 below arrowY.
	/// </summary>
	private float arrowDelta = 1;
	private float arrowUpDown = 1;
	
	/// <summary>
	/// Time of the last cloud step; DrawClouds measures elapsed wall-clock time from it, so it must
	/// be reset before clouds resume after the menu was inactive.
	/// </summary>
	private DateTime lastCloudsDrawn;

	private Vector2 scrollPosition;
	/// <summary>
	/// Sliding window of the last scrollSmoothness touch deltas; ResetDeltas fills it with zeros
	/// and UpdateDelta keeps its length fixed.
	/// </summary>
	private List<Vector2> deltas;

	public int scrollSmoothness;

	//For taps processing
	private int scrollTouchId;
	/// <summary>
	/// Where the first touch began, compared with where it ends to tell taps from drags.
	/// </summary>
	private Vector2 scrollTouchStartPos;

	#region Helper methods

	/// <summary>
	/// Creates a child GameObject at a local position carrying a GUITexture; pixelInset becomes an
	/// empty Rect when omitted.
	/// </summary>
	public static GUITexture CreateGuiTexture(string name, Transform guiParent, Vector3 pos, Texture2D texture, Rect? pixelInset = null)
	{
		var go = new GameObject(name);
		go.transform.parent = guiParent;
		go.transform.localPosition = pos;
		var tex = go.AddComponent<GUITexture>();

		tex.texture = texture;
		tex.pixelInset = pixelInset.HasValue ? pixelInset.Value : new Rect();

		return tex;
	}

	private static GUIText CreateGuiText(string name, Transform guiParent, Vector3 pos, Font font, string content)
	{
		var go = new GameObject(name);
		go.transform.parent = guiParent;
		go.transform.localPosition = pos;
		var tex = go.AddComponent<GUIText>();
		tex.font = font;

		// Font size steps by screen height: up to 520 px gets 35, up to 1200 gets 45, 2000 and
		// above gets 70, and heights from 1201 to 1999 get 60.
		if (Screen.height <= 520)
		{
			tex.fontSize = 35;
		}
		else if (Screen.height <= 1200)
		{
			tex.fontSize = 45;
		}
		else if(Screen.height >=2000)
		{
			tex.fontSize = 70;
		}
		else
		{
			tex.fontSize = 60;
		}

		tex.material.color = Color.white;
		tex.text = content;
		tex.anchor = TextAnchor.MiddleCenter;

		return tex;
	}

	#endregion

	/// <summary>
	/// Inspector-set cloud: speed is in viewport widths per second; pos and guiTexture are filled
	/// at Start and hidden from the Inspector.
	/// </summary>
	[Serializable]
	public class MenuCloud
	{
		public Texture2D image;
		public float speed;
		public Vector2 startingPos;
		[HideInInspector]
		public Vector2 pos;
		[HideInInspector]
		public GUITexture guiTexture;
	}

	[Serializable]
	public class MenuText
	{
		public Font font;
		public Vector2 position;
		public string text;
	}

	#region Public methods

	/// <summary>
	/// Restarts the cloud clock so the next DrawClouds step measures from now. ShowMenu calls it
	/// because Update does not run while the menu is inactive, and the stale gap would otherwise
	/// jump the clouds forward.
	/// </summary>
	public void ResetCloudsDeltaTime()
	{
		lastCloudsDrawn = DateTime.Now;
	}

	#endregion

	#region MonoBehaviour methods

	void Start()
	{
		
		// Dialog layout and art are loaded from Resources; MessageFont is left unset here.
		dialogParams = new DialogParams
			{
				MenuSkin = Resources.Load("DM_GUI_Menu_Skin") as GUISkin,
				InGameMenu = Resources.Load("DM_GUI_In-Game_Menu_Skin") as GUISkin,
				LabelRect = new Rect(0, 150, 300, 50),
				MessageRect = new Rect(0, 165, 180, 100),
				ButtonsRect = new Rect(45, 250, 85, 20),
				FrameRect = new Rect(0, 70, 240, 300),
				Background = Resources.Load("dialog-background") as Texture2D,
				Frame = Resources.Load("dialog-frame") as Texture2D
			};
		
		CreateGuiText("Header", transform, header.position, header.font, header.text);

        CreateGuiTexture("Background", transform, new Vector3(0.5f, 0.5f, 0), background);

		// Each cloud starts at its startingPos and is scaled to its image size times cloudsSize,
		// with y divided by the height/width ratio. Example: a 200x100 image with cloudsSize 0.001
		// on a 1920x1080 screen gives x 0.2 and y 0.1/0.5625 ≈ 0.178.
		foreach (var cloud in clouds)
		{
			cloud.pos = cloud.startingPos;
			cloud.guiTexture = CreateGuiTexture("Cloud", transform, Vector3.zero, cloud.image);
			cloud.guiTexture.transform.localScale = new Vector3(cloud.image.width * cloudsSize,
				cloud.image.height*cloudsSize/((float)Screen.height/Screen.width), 1);
		}

		ResetCloudsDeltaTime();

		scrollPosition = Vector2.zero;
		// Fills the smoothing window; this must run before the first OnGUI reads SmoothDelta.
		ResetDeltas();
	}

	void Update()
	{
		DrawClouds();
	}

	private void DrawClouds()
	{
		// Elapsed seconds since the last step, so cloud speed does not depend on frame rate.
		// Example: speed 0.05 over 2 s moves a cloud 0.1 to the right.
		var delta = (float)(DateTime.Now - lastCloudsDrawn).TotalMilliseconds/1000;
		
		foreach (var cloud in clouds)
		{
			cloud.pos += new Vector2(cloud.speed * delta, 0);

			// A cloud past 1.2 viewport widths wraps to -0.2 at its starting height, so it
			// re-enters from just off the left edge.
			if (cloud.pos.x >= 1.2f)
			{
				cloud.pos = new Vector2(-0.2f, cloud.startingPos.y);
			}

			cloud.guiTexture.transform.localPosition = new Vector3(cloud.pos.x, cloud.pos.y, 1);
		}

		lastCloudsDrawn = DateTime.Now;
	}

	/// <summary>
	/// Draws dictionary entries as two columns. Keys are right-aligned in a half-width box shifted
	/// left by padding.x/2, values are left-aligned and shifted right by the same amount, and each
	/// row sits padding.y below the last. Fonts are 25 only for heights 1201 to 1999 and 50
	/// otherwise.
	/// </summary>
	public static void DisplayListPair(Dictionary<String, String> lists, GUISkin skin, Font fontRight, Font fontLeft,
	                                   Rect rect, Vector2 padding)
	{
		GUI.skin = skin;
		GUIStyle leftStyle = new GUIStyle
			{
				font = fontLeft,
				alignment = TextAnchor.MiddleRight,
				normal = {
					textColor = new Color(1,1,1)
				}
		};
		GUIStyle rightStyle = new GUIStyle()
		{
			font = fontRight,
			alignment = TextAnchor.MiddleLeft,
			normal = {
				textColor = Color.white
			}
		};
		if (Screen.height <= 520)
		{
			leftStyle.fontSize = 50;
			rightStyle.fontSize = 50;
		}
		else if (Screen.height <= 1200)
		{
			rightStyle.fontSize = 50;
			leftStyle.fontSize = 50;
		}
		else if (Screen.height >= 2000)
		{
			rightStyle.fontSize = 50;
			leftStyle.fontSize = 50;
		}
		else
		{
			rightStyle.fontSize = 25;
			leftStyle.fontSize = 25;
		}
		float dy = 0;
		foreach (var pair in lists)
		{
			GUI.Label(Tools.ScaledRect(rect.x - padding.x / 2, rect.y + dy, rect.width / 2, rect.height), pair.Key, leftStyle);
			GUI.Label(Tools.ScaledRect(rect.x + padding.x / 2, rect.y + dy, rect.width / 2, rect.height), pair.Value, rightStyle);

			dy += padding.y;
		}
	}

	/// <summary>
	/// scrollSmoothness must be at least 1: with 0 the window stays empty and SmoothDelta divides
	/// by a zero count.
	/// </summary>
	private void ResetDeltas()
	{
		deltas = new List<Vector2>();

		for (int i = 0; i != scrollSmoothness; i++)
		{
			deltas.Add(Vector2.zero);
		}
	}

	/// <summary>
	/// Adds the newest delta and drops the oldest, keeping the window length constant.
	/// </summary>
	private void UpdateDelta(Vector2 delta)
	{
		deltas.Add(delta);
		
		deltas.RemoveAt(0);
	}

	/// <summary>
	/// Mean of the window times 5. Example: with scrollSmoothness 4, a single (0,10) move among
	/// zeros gives (0,50)/4 = (0,12.5). That value holds for four passes until the move leaves the
	/// window, 50 in all.
	/// </summary>
	private Vector2 SmoothDelta
	{
		get
		{
			return deltas.Aggregate(Vector2.zero, (current, delta) => current + delta * 5) / deltas.Count;
		}
	}

	/// <summary>
	/// True while a dialog is open; set by the public ShowDialog and cleared by the handler behind
	/// each dialog button.
	/// </summary>
	private bool IsDialogShown { get; set; }

	void OnGUI()
	{
		if (IsDialogShown)
		{
			ShowDialog();
		}
        
		if (OnNonScrollViewGUI != null)
		{
			// Subscribers may act on taps only while no dialog is open.
			OnNonScrollViewGUI(!IsDialogShown);
		}
                
		if (OnScrollViewGUI != null)
		{
			GUI.skin = menuSkin;
			var scrollRect = Tools.ScaledRect(scrollViewRect.x, scrollViewRect.y, scrollViewRect.width,
				                                             scrollViewRect.height);
			// BeginScrollView below always shows a vertical scrollbar, so the rect is widened by
			// the scrollbar's width plus 2 and moved left by half that width to keep the content
			// centred.
			scrollRect.width += GUI.skin.verticalScrollbar.fixedWidth + 2;
			scrollRect.x -= GUI.skin.verticalScrollbar.fixedWidth / 2;

			if (!IsDialogShown)
			{
				// Only the first touch is used; its start is recorded for the tap test below.
				if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
				{
					scrollTouchStartPos = Input.touches[0].position;
				}

				if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved
				    && Tools.IsInsideRect(Input.touches[0].position, scrollRect))
				{
					// Drag deltas count only inside the scroll rect. Every other pass pushes zero,
					// so scrolling stops once the window empties.
					UpdateDelta(Input.touches[0].deltaPosition);
				}
				else
				{
					UpdateDelta(Vector2.zero);
				}

				scrollPosition += SmoothDelta / Tools.ScreenHeightCoefficient;
			}

			// The content rect is the designed width by scrollHeight, so scrollHeight decides how
			// far the view can scroll.
			scrollPosition = GUI.BeginScrollView(scrollRect,
			                                     scrollPosition,
			                                     Tools.ScaledRect(0, 0, scrollViewRect.width, scrollHeight),
			                                     false, true);

			// A lifted or cancelled touch whose scaled travel from its start exceeds MoveDelta is
			// a drag, so subscribers get false; they also get false while a dialog is open.
			var handleTap = !(Input.touchCount > 0 &&
			                (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
			                && Tools.ScaleScalar((Input.touches[0].position - scrollTouchStartPos).magnitude) > MoveDelta)
			                && !IsDialogShown;

			OnScrollViewGUI(handleTap);

			GUI.EndScrollView();
		}

		// Drawn again after the scroll view so the open dialog lies over the scrolled content.
		if (IsDialogShown)
		{
			ShowDialog();
		}


		if (Input.GetKeyDown(KeyCode.H))
			PlayerPrefs.SetInt("StoreArrow", 1);
		if (Input.GetKeyDown(KeyCode.S))
			PlayerPrefs.SetInt("StoreArrow", 0);


		if (SelectModeSceneController.Instance != null && SelectModeSceneController.Instance.CurrentType == SelectModeSceneController.UIType.StoreMenu 
			&& StoreMenuController.GameScrollArrow == true)
		{
		
			// Any scrolling while the store menu is current records StoreArrow as 1.
			if (Mathf.Abs(SmoothDelta.y) > 0.01f)
			{
				PlayerPrefs.SetInt("StoreArrow", 1);
			}	

			int depthOfTheSystem = GUI.depth;
			GUI.depth = 1;

			// The counter reverses at 100 and below 0, so it swings between -1 and 100 and the
			// arrow bobs up to 12.5 units below arrowY.
			if (arrowDelta >= 100 || arrowDelta < 0)
			arrowUpDown *= -1;

			arrowDelta += arrowUpDown;
				GUI.DrawTexture (
					Tools.ScaleRect(new Rect (arrowX, arrowY + arrowDelta/8, 100, 100),true, true)	
				 , Resources.Load("menuStoreArrow") as Texture
				);


			GUI.depth = depthOfTheSystem;
		}
	}

	private float arrowX = 0;

	#endregion

	#region Buttons series (MenuScreen in the center)

	[Serializable]
	public class ButtonsSeriesInfo
	{
		public Rect labelRect;
		public float labelBottomPadding;
		public float labelTopPadding;
		public Rect buttonsPadding;
	}

	/// <summary>
	/// Draws a yellow label and the buttons beneath it, and returns the height used so callers can
	/// size the scroll area. Example: labelBottomPadding 100, buttonsPadding.height 60,
	/// labelTopPadding 20 and three unchecked buttons give offsets 100, 160 and 220, ending at 280.
	/// The return is then 280 - 60 + 20 = 240.
	/// </summary>
	public float DisplayButtonsSeries(string label, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
	{
		GUIStyle style = new GUIStyle
			{
				font = header.font,
				alignment = TextAnchor.MiddleCenter,
				normal = {
					textColor = new Color(1f, 0.85f, 0f)
				}
			};
		if (Screen.height <= 520)
		{
			style.fontSize = 35;
		}
		else if (Screen.height <= 1200)
		{
			style.fontSize = 35;
		}
		else if (Screen.height >= 2000)
		{
			style.fontSize = 70;
		}
		else
		{
			style.fontSize = 60;
		}
		GUI.Label(Tools.ScaleRect(info.labelRect), label, style);

		var offset = info.labelBottomPadding;

		foreach (var button in buttons)
		{
			button.DisplayButton(offset, handleTap);
			offset += info.buttonsPadding.height;

			if (button.IsChecked)
			{
				// A checked button uses its checked background height, so the buttons after it
				// move down by the difference.
				offset += button.CheckedInfo.backgroundRect.height - button.Info.backgroundRect.height;
			}
		}

		return offset - info.buttonsPadding.height + info.labelTopPadding;
	}

	#endregion

	#region Dialog parameters

	[Serializable]
	public class DialogParams
	{
		public GUISkin MenuSkin;
		public GUISkin InGameMenu;
		
		public Font MessageFont;
		
		public Rect LabelRect;
		public Rect MessageRect;
		public Rect ButtonsRect;
		public Rect FrameRect;
		
		public Texture2D Background;
		public Texture2D Frame;
	}

	[Serializable]
	public class DialogInfo
	{
		public string Label;
		public string Message;
		public enum DialogButtonsType
		{
			YesNo,
			Ok
		}
		public DialogButtonsType ButtonsType;

        public DialogParams Params;

		public void YesClicked() { if (OnYes != null) OnYes(); }
		public void NoClicked() { if (OnNo != null) OnNo(); }
		public void OkClicked() { if (OnOk != null) OnOk(); }
		public delegate void DialogEventHandler();
		
		public event DialogEventHandler OnYes;
		public event DialogEventHandler OnNo;
		public event DialogEventHandler OnOk;
	}

	[HideInInspector]
	public DialogParams dialogParams;
	private DialogInfo dialogInfo;

	#endregion
	
	/// <summary>
	/// Opens a modal dialog unless one is already open, in which case the call is ignored. Each
	/// caller handler is added before the closing handler, so it runs first; OK also clears
	/// StoreMenuController.popupOn.
	/// </summary>
	public void ShowDialog(string label, string message, DialogInfo.DialogButtonsType buttonsType,
	                       DialogInfo.DialogEventHandler onYes, DialogInfo.DialogEventHandler onNo,
	                       DialogInfo.DialogEventHandler onOk)
	{
		if (IsDialogShown) return;

		IsDialogShown = true;
		
		dialogInfo = new DialogInfo
			{
				Label = label,
				Message = message,
				Params = dialogParams,
				ButtonsType = buttonsType
			};
		dialogInfo.OnNo += onNo;
		dialogInfo.OnNo += () => IsDialogShown = false;

		dialogInfo.OnYes += onYes;
		dialogInfo.OnYes += () => IsDialogShown = false;

		dialogInfo.OnOk += onOk;
		dialogInfo.OnOk += delegate { Debug.Log("popup false");  IsDialogShown = false; StoreMenuController.popupOn = false; };
	}
	
	/// <summary>
	/// Draws the open dialog on each GUI pass. Font sizes are written into the shared MenuSkin, so
	/// they persist for anything else that uses that skin.
	/// </summary>
	private void ShowDialog()
	{
		GUI.skin = dialogInfo.Params.MenuSkin;
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 50;
			GUI.skin.label.fontSize = 50;
		}
		else if (Screen.height >=  2000)
		{
			GUI.skin.button.fontSize = 50;
			GUI.skin.label.fontSize = 50;
		}
		else
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}

        // A 60%-alpha background over a rect twice the screen size, starting half a screen beyond
        // each edge, dims everything behind the dialog.
        GUI.color = new Color(1, 1, 1, 0.6f);
        GUI.Label(new Rect(-0.5f * Screen.width, -0.5f * Screen.height, 2 * Screen.width, 2 * Screen.height),
                  dialogInfo.Params.Background, dialogInfo.Params.InGameMenu.button);

        GUI.color = new Color(1, 1, 1, 1);
        GUI.Label(Tools.ScaleRect(dialogInfo.Params.FrameRect), dialogInfo.Params.Frame, dialogInfo.Params.InGameMenu.button);

		GUI.Label(Tools.ScaleRect(dialogInfo.Params.LabelRect), dialogInfo.Label,
                new GUIStyle(GUI.skin.label)
					{
						alignment = TextAnchor.MiddleCenter,
						fontSize = 45,
						normal =
					{
						textColor = new Color(1, 1, 1)
					}
				});
		GUI.Label(Tools.ScaleRect(dialogInfo.Params.MessageRect), dialogInfo.Message,
                  new GUIStyle
			          {
				          font = dialogInfo.Params.MessageFont,
				          alignment = TextAnchor.MiddleLeft,
				          fontSize = 30,	
				          normal =
					      {
						      textColor = new Color(1, 1, 1)
					      },
				          wordWrap = true
			          });

		// Yes and No use mirrored x offsets (-x and x) at the same height; OK sits at x 0.
		if (dialogInfo.ButtonsType == DialogInfo.DialogButtonsType.YesNo)
		{
			if (AudioController.ButtonSound(Tools.ScaledRect(-dialogInfo.Params.ButtonsRect.x, dialogInfo.Params.ButtonsRect.y,
			                                           dialogInfo.Params.ButtonsRect.width,
			                                           dialogInfo.Params.ButtonsRect.height), "Yes"))
			{
				dialogInfo.YesClicked();
			}

			if (AudioController.ButtonSound(Tools.ScaledRect(dialogInfo.Params.ButtonsRect.x, dialogInfo.Params.ButtonsRect.y,
			                                          dialogInfo.Params.ButtonsRect.width,
			                                          dialogInfo.Params.ButtonsRect.height), "No"))
			{
				dialogInfo.NoClicked();
			}
		}
		else if (dialogInfo.ButtonsType == DialogInfo.DialogButtonsType.Ok)
		{
			if (AudioController.ButtonSound(Tools.ScaledRect(0, dialogInfo.Params.ButtonsRect.y,
															dialogInfo.Params.ButtonsRect.width,
															dialogInfo.Params.ButtonsRect.height), "OK"))
			{
				// Only the GameObject named StoreMenu re-enables the store scroll arrow when OK is
				// pressed.
				if (this.gameObject.name == "StoreMenu")
				{
					StoreMenuController.GameScrollArrow = true;
				}
				dialogInfo.OkClicked();
			}
		}	
		
		
	}
}
