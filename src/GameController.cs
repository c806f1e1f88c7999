/*
 * Runs one play session. Start sizes the HUD text by screen height, copies clips, character
 * prefabs and skyboxes from the property singletons, then calls Restart. Restart reads mode,
 * tutorial and camera settings from PlayerPrefs, resets the pool, person, obstacles, buildings,
 * terrain and stats, and spawns the vehicle model. Each frame, Update advances the resume
 * countdown, sets Time.timeScale from the static pause flag and refreshes the HUD. GameOver hands
 * off to the player's Character, reports the score and schedules the death screen coroutine.
 * Static members reach the scene object through Instance, which exists only after Awake has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour 
{
	#region Singleton

	/// <summary>
	/// Set in Awake to the most recently woken controller; DeathScreen, Resume and IsSurvival all
	/// dereference it.
	/// </summary>
	public static GameController Instance;

	#endregion

	#region Game scene music

	public AudioClip sceneMusicNormal;
    public AudioClip sceneMusicSurvival;

	#endregion

	#region Climb mode

	/// <summary>
	/// Incremented in GameOver only on iPhone, without the pro upgrade, with "RemoveAdds" not 1 and
	/// a network connection; being static, it keeps its count across scene loads.
	/// </summary>
	private static int levelMaintain = 0;
    public GameMode Mode { get; private set; }
    /// <summary>
    /// These values are what PlayerPrefs "GameMode" stores. Restart only tests for Normal, so any
    /// stored int other than 0 gets the survival music and skybox.
    /// </summary>
    public enum GameMode { Survival = 1, Normal = 0 }
	
	/// <summary>
	/// Reloaded from PlayerPrefs "Tutorial" on every Restart; a missing key defaults to 1, meaning
	/// tutorial on.
	/// </summary>
	public static bool IsTutorial = true;
	
	/// <summary>
	/// Time.time at the last Restart, so the length of a run is Time.time minus this.
	/// </summary>
	public static float StartTime { get; private set; }
	
	#endregion
	
	#region Characters

	private GameObject currentCharacter;
	[HideInInspector] public GameObject savedCharacter;
	/// <summary>
	/// Captured in Restart and before each non-wormhole character swap; restored on wormhole swaps.
	/// </summary>
	private Vector3 savePersonCameraPosition;

	#endregion

	#region Physics
	
	/// <summary>
	/// Copied into Time.timeScale every frame while unpaused; pausing forces the scale to 0
	/// instead.
	/// </summary>
	public float timeScale;
	
	#endregion

	#region UI
	
	public GUIText scoreText;
	public GUIText multiplierText;
	public GUIText bottlesText;
	
	private int button_width = 200;
	private int button_height = 60;
	private int padding = 15;
	
	#endregion
	
	#region Skyboxes
	
	public Material normalSkybox;
	public Material survivalSkybox;
	
	#endregion
	
	#region Characters
	
	public GameObject TheFatDragonAnimation;
	public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;
	/// <summary>
	/// Start writes indexes 0 to 3, so the inspector array needs at least four slots or Start
	/// throws.
	/// </summary>
	public GameObject[] henpower;
	
	#endregion
	
	#region Pause
	
	public GUITexture countdownTexture;
	/// <summary>
	/// Uses wall-clock DateTime rather than Time.time because game time does not advance while the
	/// pause holds Time.timeScale at 0.
	/// </summary>
	private System.DateTime startTime;
	private System.TimeSpan deltaTime;
	private bool isResuming = false;
	
	#endregion
	
    private void Awake()
    {
        GameController.Instance = this;
		
		// Read here as well as in Restart, so other scripts can query IsSurvival from their own
		// Start before this Start runs.
		Mode = (GameMode)PlayerPrefs.GetInt("GameMode", (int)GameMode.Normal);
    }
	
	static System.Action<bool> fn;
	
	#region Game start
	
	private void Start()
    {   
		// Only heights of 2000 or more get size 70. Every other height, including 1201 to 1999
		// which falls to the last branch, gets 35; for example 1920 gives 35. Colors are the same
		// in all branches.
		if (Screen.height <= 520)
		{
			scoreText.material.color = Color.black;
			scoreText.fontSize=35;
			
			multiplierText.material.color = Color.black;
			multiplierText.fontSize=35;
			
			bottlesText.material.color = Color.white;
			bottlesText.fontSize=35;
		}
		else if (Screen.height <= 1200)
		{
			scoreText.material.color = Color.black;
			scoreText.fontSize=35;
			
			multiplierText.material.color = Color.black;
			multiplierText.fontSize=35;
			
			bottlesText.material.color = Color.white;
			bottlesText.fontSize=35;
			
		}
		else if (Screen.height >= 2000)
		{
			scoreText.material.color = Color.black;
			scoreText.fontSize=70;
			
			multiplierText.material.color = Color.black;
			multiplierText.fontSize=70;
			
			bottlesText.material.color = Color.white;
			bottlesText.fontSize=70;
		}
		else 
		{
			scoreText.material.color = Color.black;
			scoreText.fontSize=35;
			
			multiplierText.material.color = Color.black;
			multiplierText.fontSize=35;
			
			bottlesText.material.color = Color.white;
			bottlesText.fontSize=35;
		}
		
		// These must be copied before Restart below, which plays the music clips and spawns
		// StolenCapeAnimation.
		sceneMusicNormal = SoundsProperties.Instance.sceneMusicNormal;
		sceneMusicSurvival = SoundsProperties.Instance.sceneMusicSurvival;
		
		AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;

		TheFatDragonAnimation = CharactersProperties.Instance.TheFatDragonAnimation;
		HoverBoardAnimation = CharactersProperties.Instance.HoverBoardAnimation;
		StolenCapeAnimation = CharactersProperties.Instance.StolenCapeAnimation;
		UFOFromPlutoAnimation = CharactersProperties.Instance.UFOFromPlutoAnimation;
        RoosterAnimation = CharactersProperties.Instance.RoosterAnimation;
		henpower[0] = CharactersProperties.Instance.RoosterAnimation;
		henpower[1] = CharactersProperties.Instance.RoosterAnimation1;
		henpower[2] = CharactersProperties.Instance.RoosterAnimation2;
		henpower[3] = CharactersProperties.Instance.RoosterAnimation3;
			
		normalSkybox = SkyboxesProperties.Instance.normalSkybox;
		
		// If the properties object has no survival skybox, the inspector value is kept.
		if (SkyboxesProperties.Instance.survivalSkybox != null)
			survivalSkybox = SkyboxesProperties.Instance.survivalSkybox;
		
		Restart();
		
		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
    }
	
	#endregion
	
    public void Restart()
    {
        Debug.Log("here");
		PersonController.triggerOnce = false;
		// Brings the pause button back on screen; GameOver moves it to x = -2000.
		UIController.Instance.pauseButtonRect.x = 0;
		
        IsTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
		Mode = (GameMode)PlayerPrefs.GetInt("GameMode", (int)GameMode.Normal);
		
        StartTime = Time.time;
        
        AudioController.PlayMusic((Mode == GameMode.Normal) ? sceneMusicNormal : sceneMusicSurvival);
        
        // A stored 1 selects first person; any other value selects third person.
        bool cameraType = PlayerPrefs.GetInt("Camera", 0) == 1;
        PersonController.PersonView = cameraType ? PersonController.ViewType.FirstPerson : PersonController.ViewType.ThirdPerson;
				
        UIController.Instance.SetUiType(UIController.UIType.InGame);
		
        RenderSettings.skybox = (Mode == GameMode.Normal) ? normalSkybox : survivalSkybox;
        ObjectsPool.Instance.Restart();
        PersonController.Instance.gameObject.SetActiveRecursively(true);
        PersonController.Instance.Restart();
        ObstaclesController.Instance.Restart();
        BuildingsController.Instance.Restart();
        TerrainController.Instance.Restart();
        StatsController.Instance.ResetCurrentGameStats();
		AchievementsController.ResetAchievementsInGameCounter();
        
        // Taken after PersonController.Restart, so the snapshot is the reset camera position that
        // later wormhole swaps restore.
        savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
		
		// Spawns StolenCape first. The switch below replaces it, but a vehicle outside the four
		// cases keeps it and leaves vehicleString empty.
		ChangeCharacterOnScene(StolenCapeAnimation, true, null);
		
		string vehicleString = string.Empty;
        switch (PersonController.Vehicle)
        {
            case PersonController.PlayerVehicle.TheFatDragon:
                ChangeCharacterOnScene(TheFatDragonAnimation, true, null);
				StartCoroutine(PersonController.Instance.getPlayerMaterial());
                vehicleString = "TheFatDragon";
			break;
            case PersonController.PlayerVehicle.HoverBoard:
                ChangeCharacterOnScene(HoverBoardAnimation, true, null);
                vehicleString = "HoverBoard";
			break;
            case PersonController.PlayerVehicle.StolenCape:
                ChangeCharacterOnScene(StolenCapeAnimation, true, null);
                vehicleString = "StolenCape";
			break;
            case PersonController.PlayerVehicle.UFOFromPluto:
                ChangeCharacterOnScene(UFOFromPlutoAnimation, true, null);
                vehicleString = "UFOFromPluto";
			break;
        }
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("GameMode", (Mode == GameMode.Normal) ? "Normal" : "Survival");
		parameters.Add("IsTutorial", (IsTutorial) ? "Yes" : "No");
		parameters.Add("PersonView", (PersonController.PersonView == PersonController.ViewType.FirstPerson) ? "FirstPerson" : "ThirdPerson");
		parameters.Add("Vehicle", vehicleString);
    }
    
    /// <summary>
    /// Returns null if PersonView is neither first nor third person.
    /// </summary>
    public static Camera ActiveCamera
    {
        get
        {
            if (PersonController.PersonView == PersonController.ViewType.FirstPerson)
            {
                return PersonController.Instance.personCamera;
            }
            else if (PersonController.PersonView == PersonController.ViewType.ThirdPerson)
            {
                return PersonController.Instance.followingCamera;
            }
            
            return null;
        }
    }
    
    private void Update()
    {	
        // Runs before the time scale is set, so a countdown that ends this frame also restores
        // timeScale this same frame.
        CountDown();
        
        //Physics
        Time.timeScale = (IsPaused == true) ? 0 : timeScale;
        
        //Debug
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Break();
        }
        
        //GUI
        scoreText.text = string.Format("{0:N0}", StatsController.Instance.Score);
        // N0 adds group separators and drops decimals, so 12345 shows as "12,345" under an English
        // culture; the multiplier gets a trailing x.
        multiplierText.text = string.Format("{0:N0}x", StatsController.Instance.Multiplier);
        bottlesText.text = string.Format("{0}", StatsController.Instance.BottlesCount);
        
        if (Mode == GameMode.Normal)
        {
            // Set every frame while in Normal mode.
            PersonController.Instance.AlcoConsumptionZero = true;
        }
    }
    
    private void OnGUI()
    {
    }
    
	#region Characters
	/// <summary>
	/// Passes person as character too, so person is what gets instantiated.
	/// </summary>
	public void ChangeCharacterOnScene(GameObject person, bool fromWormhole)
	{
		ChangeCharacterOnScene(person, fromWormhole, person);
	}
	
	/// <summary>
	/// When character is null the person prefab is instantiated. When fromWormhole is set,
	/// person is remembered and the saved camera position is put back; otherwise the current
	/// camera position is saved first.
	/// </summary>
	public void ChangeCharacterOnScene(GameObject person, bool fromWormhole, GameObject character = null)
    {
		Debug.Log("Character on scene " + person);
		
		// A wormhole swap remembers person and later restores the saved camera position; any other
		// swap first snapshots the current camera position.
		if (fromWormhole)
			savedCharacter = person;
		else
			savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
		
		Object.Destroy(currentCharacter);
		currentCharacter = null;
		
		// A non-null character overrides person as the prefab to spawn; the spawn transform is
		// then replaced by parenting and the local reset below.
		if (character==null)
			currentCharacter = (GameObject)Object.Instantiate(person, person.transform.position, person.transform.rotation);
		else
			currentCharacter = (GameObject)Object.Instantiate(character, character.transform.position, character.transform.rotation);
		
		
        if (currentCharacter==null)        
            Debug.LogError("Error: can't instatiate character prefab");
		
		// Requires a child named "Holder" under PersonController.Character.
		currentCharacter.transform.parent = PersonController.Instance.Character.FindChild("Holder").transform;
		
		if (!fromWormhole)
		{
      		// Only in fly mode, places the camera 1.8 below and 3.8 behind the person: a person at
      		// local (0, 5, 10) gives a camera at (0, 3.2, 6.2).
      		if (PersonController.Instance.IsFlyMode)
			PersonController.Instance.personCamera.transform.localPosition = new Vector3(0, PersonController.Instance.Person.localPosition.y - 1.8f, PersonController.Instance.Person.localPosition.z - 3.8f);
		}
		else
		{
			PersonController.Instance.personCamera.transform.localPosition = savePersonCameraPosition;
		}
		
		currentCharacter.transform.localPosition = Vector3.zero;
        currentCharacter.transform.localScale = Vector3.one;
		currentCharacter.transform.localRotation = Quaternion.identity;
    }
	
	#endregion

    /// <summary>
    /// Level 0 reloads scene 0 and level 1 restarts in place; any other value only unpauses.
    /// Unpausing first matters because IsPaused is static and would otherwise carry into the
    /// reloaded scene.
    /// </summary>
    public void Reset(int level)
    {
        Unpause();

        if (level == 0)
        {
            Application.LoadLevel(level);
        }
        else if (level == 1)
        {   
            Restart();
        }
    }
	
	/// <summary>
	/// Runs the coroutine on Instance, since a static method cannot start one itself.
	/// </summary>
	public static void DeathScreen(float time)
	{
		Instance.StartCoroutine(Instance.DeathScreenAfterTime(time));
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so time spent paused does not count. Convert.ToUInt32
	/// throws OverflowException for scores below 0 or above uint.MaxValue.
	/// </summary>
	private IEnumerator DeathScreenAfterTime(float time)
	{
		yield return new WaitForSeconds(time);

		UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
		yield return new WaitForEndOfFrame();
		Nextpeer.ReportScoreForCurrentTournament(System.Convert.ToUInt32(StatsController.Instance.Score));
		if(Nextpeer.IsCurrentlyInTournament())
		{
			Nextpeer.ReportControlledTournamentOverWithScore(System.Convert.ToUInt32(StatsController.Instance.Score));
		}
		
		yield return new WaitForEndOfFrame();
		AdManager._instance.ShowInterstitial();
	}
	
	/// <summary>
	/// Returns false on every platform, iPhone included.
	/// </summary>
	private static bool IsGameCenterAvailable
	{
		get
		{
			// Currently only iOS Game Center is supported
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return false;
			else
			{
				return false;
			}
			
			
		}
	}
	
	/// <summary>
	/// Requires an object tagged "MainPlayer" that has a Character component.
	/// </summary>
	public void GameOver()
    {
		Debug.LogError("ADMOB hai ye");
        Debug.Log("gamecontroller");
		UIController.Instance.pauseButtonRect.x = -2000;
		
		GameObject.FindWithTag("MainPlayer").GetComponent<Character>().GameOver();

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Social.localUser.authenticated)
			{
				// The leaderboard report goes out only on iPhone with an authenticated local user.
				ReportScore(StatsController.Instance.Score, "com.GalbeTix.JuiceIsLOOSE.topscore");
			}
		}
		
       
		
       PowerUp.UnattachPowerUps(PersonController.Instance.gameObject);
       StatsController.Instance.ReportGameOver();
       
       // The death screen appears 1.5 scaled seconds after the crash.
       DeathScreen(1.5f);
        
        if (!StatsController.Instance.IsGameUpgradedToProVersion)
        {
            AudioController.StopMusic();
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(PlayerPrefs.GetInt("RemoveAdds")!=1)
				{
					if (Application.internetReachability != NetworkReachability.NotReachable)
						levelMaintain ++;
				}
			}
        }
    }


	IEnumerator ShowMobileCoreAd()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	#region Pause
	
	/// <summary>
	/// Static, so it persists across Restart and scene loads; Update turns it into a time scale of
	/// 0.
	/// </summary>
	public static bool IsPaused { get; private set; }
	
	/// <summary>
	/// Returns early if already paused, so repeat calls do not switch the UI again.
	/// </summary>
	public static void Pause()
	{
        if (IsPaused == true)
            return;
		
		IsPaused = true;
        
		UIController.Instance.SetUiType(UIController.UIType.Pause);
		
		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
	}
	
	/// <summary>
	/// Reached only from Reset and from CountDown when the resume countdown ends.
	/// </summary>
	private static void Unpause()
	{
		if (IsPaused == false)
            return;
		
		IsPaused = false;
    }
	
	/// <summary>
	/// The texture counts down as floor(4 - elapsed): at 0.4 s it loads "resume_timer_13", at 1.5 s
	/// "..12", and at 2.1 s through 3.0 s "..11". After 3 seconds it unpauses and hides the
	/// texture.
	/// </summary>
	public void CountDown()
	{
		if (isResuming)
		{ 
			System.TimeSpan elapsed = System.DateTime.Now - startTime;

			if (elapsed.TotalSeconds > 3)
			{
				Unpause();
				
				countdownTexture.guiTexture.enabled = false;
				isResuming = false;
			}
			else
			{
				Texture t = Resources.Load(string.Format("resume_timer_1{0}", Mathf.FloorToInt((float)(4 - elapsed.TotalSeconds)))) as Texture2D;
				countdownTexture.texture = t;
			}
		}
	}
	
	/// <summary>
	/// Does not clear IsPaused; the game stays frozen until CountDown has seen 3 seconds pass.
	/// </summary>
	public static void Resume()
	{
		Instance.startTime = System.DateTime.Now;
		Instance.countdownTexture.guiTexture.enabled = true;
		Instance.isResuming = true;
		
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}
	
	#endregion
	
	#region Getters and setters
	
	public static bool IsSurvival
    {
        get
        {
            return (GameController.Instance.Mode == GameMode.Survival);
        }
    }
	
	#endregion
	
	
	#region GameCenter
	private static void ReportScore(long score, string leaderboardID)
	{
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		// The callback runs when the report completes and only logs the outcome.
		Social.ReportScore(score, leaderboardID, success => {
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}
	
	#endregion
	
}
