/*
 * Draws the main menu with Unity's immediate-mode GUI and sends button presses to other
 * controllers. Each OnGUI pass picks a font size and button layout from the screen height and
 * draws four corner buttons. Settings, Stats and Upgrade switch SelectModeSceneController to a UI
 * type, and most presses also hide Characterselection's select button. L.Board uploads the highest
 * score and opens the leaderboard. Start activates Google Play Games, sets the static instance,
 * sets up billing for non-pro players, signs in on Android and adds a presents texture.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Lives on a menu object; the Inspector sets the public size, position and texture fields.
/// </summary>
public class MainMenuController : MonoBehaviour {
    public GUISkin menuSkin;
	public Vector2 buttonsSize;
	public Vector2 buttonsPos;
	public float buttonsPaddingY;
	public Texture2D presentsTexture;
	public float presentsTextureWidth;
	/// <summary>
	/// Static, so the flag outlives scene reloads; only the first Start sets it to true.
	/// </summary>
	static bool isInitialized = false;	
	public Texture SettingButton;
	public Texture2D StatsButton;
	public Texture2D UpgradeButton;
	public Texture2D LeaderBoardButton;
    public Vector2 AdditionalbuttonsSize;
    public GameObject location;
    public GameObject menupanel;
    /// <summary>
    /// Assigned in Start, not Awake, so scripts that read it before this Start runs get null.
    /// </summary>
    public static MainMenuController instance=null;
    /// <summary>
    /// Both score reporting and score loading use this identifier, so they work on the same board.
    /// </summary>
    private static string LeaderboardID = "YOUR_LEADERBOARD_ID";
    public GUISkin playBackButtonSkin;
   

    private static readonly Dictionary<string, string> revMobAppIds = new Dictionary<string, string>() 
	{ 
		{ "Android", "YOUR_REVMOB_APP_ID" }
    }; 
	
	private void Awake()
	{
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame, once per GUI event. GUI.Button returns true
	/// only on the event that finishes a click. Setting fontSize changes the shared skin asset, so
	/// the size stays in effect after this pass.
	/// </summary>
	void OnGUI()
	{
		
		
		
		GUI.skin = menuSkin;
		// Height bands are up to 520, 521 to 1200, 2000 and up, and everything else. Heights from
		// 1201 to 1999 therefore use the final else branch. Positions are measured from the screen
		// edges; on a 480 pixel tall screen, Upgrade sits at y = 410.
		if(Screen.height <= 520)
		{
			
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
			
			if(GUI.Button(new Rect(Screen.width-100, 30 , 155, 60 ),"Settings"))
			{
				
                SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.OptionsMenu);
				// The null check skips hiding when no Characterselection instance exists.
				if(Characterselection.instance) {
                 Characterselection.instance.selectbutton.SetActive (false);
                }
			}
			
			if(GUI.Button (new Rect(0 , 30, 155, 60), "Stats"))
			{
				
                SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StatsMenu);
				if(Characterselection.instance){ 
                	Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(0 ,Screen.height-70 , 155, 60), "Upgrade"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StoreMenu);
				if(Characterselection.instance){
                	Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(Screen.width-100 ,Screen.height-70 , 155, 60), "L.Board"))
			{
				 
                ShowLeaderboard();
                
				
			}
		}
		else if(Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 40;
			GUI.skin.label.fontSize = 40;
			
			if(GUI.Button(new Rect(Screen.width-150, 30 , 150, 60 ),"Settings"))
			{
			
				 // In this band only, Settings does not touch Characterselection's select button.
				 SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.OptionsMenu);
                
			}
			
			if(GUI.Button (new Rect(0 , 30, 150, 60), "Stats"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StatsMenu);
               
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);
                }
			}
			
			if(GUI.Button (new Rect(0 ,Screen.height-100 , 150, 60), "Upgrade"))
			{
			
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StoreMenu);
                if(Characterselection.instance) {
               		 Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(Screen.width-150 ,Screen.height-100 , 150, 60), "L.Board"))
			{
				 
                ShowLeaderboard();
                
				
			}
			
			
		}
		else if(Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 45;
			GUI.skin.label.fontSize = 45;
			
			if(GUI.Button(new Rect(Screen.width-200, 30 , 200, 55 ),"Settings"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.OptionsMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);
                }
				
			}
			
			if(GUI.Button (new Rect(0 , 30, 200, 55), "Stats"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StatsMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(0 ,Screen.height-160 , 200, 55), "Upgrade"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StoreMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(Screen.width-200 ,Screen.height-160 , 200, 55), "L.Board"))
			{
				
				  ShowLeaderboard();
                
			}
		}
		else
		{
			GUI.skin.button.fontSize = 45;
			GUI.skin.label.fontSize = 45;
			
			if(GUI.Button(new Rect(Screen.width-150, 30 , 150, 100 ),"Settings"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.OptionsMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);}
			}
			
			if(GUI.Button (new Rect(0 , 30, 150, 100), "Stats"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StatsMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);
                }
                
			}
			
			if(GUI.Button (new Rect(0 ,Screen.height-80 , 150, 100), "Upgrade"))
			{
				
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.StoreMenu);
                if(Characterselection.instance) {
                	Characterselection.instance.selectbutton.SetActive (false);
                }
			}
			
			if(GUI.Button (new Rect(Screen.width-150 ,Screen.height-80 , 150, 100), "L.Board"))
			{
			
                ShowLeaderboard();		
			}
		}
		
		// While a level loads, the Loading label replaces the Play and MultiPlayer buttons.
		if(!Application.isLoadingLevel)		
		{
			
			// The offset starts at 10 and grows by 60 per button, so Play is drawn at buttonsPos.y
			// + 10 and MultiPlayer at buttonsPos.y + 70. Both positions are passed to
			// Tools.ScaledRect, and button sizes are rounded to whole numbers first.
			float y = 10f;
			if(AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x,buttonsPos.y+y,Mathf.RoundToInt(buttonsSize.x),Mathf.RoundToInt(buttonsSize.y),true,false),"Play"))
			{
				
					// The interstitial request is made before the menu switches to the location
					// screen.
					AdManager._instance.ShowInterstitial();
					Debug.LogError("admob");
				Debug.Log("play button is pressed");
				SelectModeSceneController.Instance.SetUiType (SelectModeSceneController.UIType.LocationMenu);
			}
			
			y += 60;
			if(AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x,buttonsPos.y+y,Mathf.RoundToInt(buttonsSize.x),Mathf.RoundToInt(buttonsSize.y),true,false),"MultiPlayer"))
			{
				
				AdManager._instance.ShowInterstitial();
					Debug.LogError("admob");
				Debug.Log("play button is pressed");
				// MultiPlayer does not change the UI type; it gives control to the Nextpeer game
				// manager singleton.
				NextpeerGameManager.GetInstance()
				.LaunchNextpeerGame();
			}
			y += 210;			
		}
		else
		{
			Debug.Log("loading..........");
			// A new style is built on every loading pass. GUI.color is a global tint multiplied
			// with the style's white text colour, and it stays set for any later GUI calls in the
			// same pass.
			GUIStyle t = new GUIStyle();
			t.alignment = TextAnchor.MiddleCenter;
			t.normal.textColor = Color.white;
			t.fontSize =140;
			GUI.color = Color.black;
            
			GUI.Label(Tools.ScaledRect(0, 0, 200, 50, true, true), "Loading...", t);
		}
		
	}// OnGUI

	void Start()
	{		
		// Makes Play Games the active Social platform. The Social.localUser, ReportScore and
		// ShowLeaderboardUI calls below therefore go through it, so this step must come first.
		GooglePlayGames.PlayGamesPlatform.Activate();
		instance = this;
		
		// Billing is set up only while the game is not upgraded to pro.
		if(!StatsController.Instance.IsGameUpgradedToProVersion)
		{
            string key = "your public key from the Android developer portal here";

			key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init (key);
		}
		
		if(!isInitialized)
		{
			isInitialized = true;
		}
		
		// Sign-in is attempted only on Android, and authenticationUser checks the platform again
		// itself.
		if(Application.platform == RuntimePlatform.Android)
		{
			authenticationUser();
		}
		
		//show presents
        GUITexture presentsTextureGui = MenuScreen.CreateGuiTexture("PresentsTexture", transform, new Vector3(0.5f, 0.84f, 0.5f), presentsTexture, Tools.ScaledRect(-presentsTextureWidth / 2, -presentsTextureWidth * presentsTexture.height / presentsTexture.width / 2, presentsTextureWidth, presentsTextureWidth * presentsTexture.height / presentsTexture.width, false, false, true));
		// Zero x and y scale means the presents texture is created but not visible until its scale
		// changes.
		presentsTextureGui.transform.localScale = new Vector3(0,0,1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	private void authenticationUser()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// Authentication runs asynchronously; the callback only logs the result and stores
			// nothing.
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log ("Authentication successful");
				}
				else {
					Debug.Log ("Authentication failed");
				}
				
			});
		}
		
		
	}
	
	private static void Loadleaderboard()
	{
		// The scores arrive later in the callback, which passes the array on to
		// ProcessLoadedScores.
		Social.LoadScores (LeaderboardID, scores => {
		ProcessLoadedScores (scores);
		} );
	}
	
	
	
	private static void ProcessLoadedScores (IScore[] scores)
	
	{
		// An empty array skips the loop, so nothing is logged.
		if(scores.Length>0)
		{
			foreach(var s in scores)
			{
				
				Debug.Log("load scores"+s);
			}
		}
		
	}
	
	private void ShowLeaderboard()
	{	
		
		// Uploads StatsController's highest score asynchronously; only a successful upload is
		// logged.
		Social.ReportScore (StatsController.Instance.HighestScore, LeaderboardID, (bool success) => {
		// handle success or failure
			if(success)
			{
				Debug.LogError("Successfully uploaded");
			}
		
		});
		
		// Called right after ReportScore rather than inside its callback, so the leaderboard opens
		// without waiting for the upload to finish.
		Social.ShowLeaderboardUI ();			
	}
	
	private void ShowAchievements()
	{
		// Opens the active Social platform's achievements screen.
		Social.ShowAchievementsUI ();
	}

	
}
