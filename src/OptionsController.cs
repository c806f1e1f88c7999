/*
 * Runs the options screen: Start reads the tutorial and camera preferences and the saved volumes.
 * Each OnGUI pass then draws a Back button, a labelled volume slider and a tutorial On/Off toggle.
 * The slider writes musicVolume, and DisplayContent pushes both volumes to AudioController and
 * saves them on every pass, so a change is heard at once. The tutorial and camera flags reach
 * PlayerPrefs only when Back is pressed, which also returns SelectModeSceneController to the main
 * menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class OptionsController : MonoBehaviour {

	public GUISkin menuSkin;
	public GUISkin optionsMenuSkin;

	public Vector2 optionsPos;
	public Vector2 optionsPadding;

	public float sliderThumbSize;

	public Rect backButtonRect;

	private static string UpgradeEverythingInAppPurchaseId = "com.example.game.7500";
	private static string UpgradeEverythingInAppPurchaseId1 = "com.example.game.20000";
	private static string UpgradeEverythingInAppPurchaseId2 = "com.example.game.45000";
	private static string UpgradeEverythingInAppPurchaseId3 = "com.example.game.120000";
	private static string UpgradeEverythingInAppPurchaseId4 = "com.example.game.350000";
	
	private static string RemoveAddsID = "com.example.game.removeadds";

	private static string[] InAppPurchaseIds = { RemoveAddsID, UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4 };
	
	private float audioVolume;
	private float musicVolume;

	private bool tutorial;
	private bool firstPersonCamera;

	#region MonoBehaviour methods

	void Start()
	{
		// Tutorial defaults to on (1) and Camera to 0, which the Back handler labels third-person.
		tutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
		firstPersonCamera = PlayerPrefs.GetInt("Camera", 0) == 1;
		
		AudioController.LoadVolumes();
		audioVolume = AudioController.SoundVolume;
		musicVolume = AudioController.MusicVolume;
	}

	void Update()
	{
	}

	#endregion

	#region GUI methods

	void OnGUI()
	{
		GUI.skin = menuSkin;
		// Only heights of 2000 px and above get size 50; every other height gets 25. Sizes are
		// written into the shared skin asset itself.
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 25;
		}
		else if (Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 50;
		}
		else
		{
			GUI.skin.button.fontSize = 25;
		}
		
		// Back persists the in-memory settings. firstPersonCamera is written back as it was
		// loaded, since nothing in this class changes it.
		if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect), "Back"))
		{
			PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
			PlayerPrefs.SetInt("Camera", firstPersonCamera ? 1 : 0);

			AudioController.SoundVolume = audioVolume;
			AudioController.MusicVolume = musicVolume;
			AudioController.SaveVolumes();

			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
			
			if (Characterselection.instance)
			{
				Characterselection.instance.selectbutton.SetActive(true);
			}

			Debug.Log ("back button is pressed");

			var signalValues = new Dictionary<string, string>();
			signalValues.Add("Tutorial", tutorial ? "On" : "Off");
			signalValues.Add("Camera", firstPersonCamera ? "1stPerson" : "3rdPerson");
			signalValues.Add("SoundVolume", audioVolume.ToString());
			signalValues.Add("MusicVolume", musicVolume.ToString());
		}


		DisplayContent();


	}

	private void DisplayContent()
	{
		GUI.skin = menuSkin;
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 50;
			GUI.skin.label.fontSize = 50;
		}
		else
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}



		GUIStyle leftStyle = new GUIStyle();
		leftStyle.font = menuSkin.font;
		leftStyle.alignment = TextAnchor.UpperRight;
		leftStyle.normal.textColor = Color.white;
		GUIStyle rightStyle = new GUIStyle();
		rightStyle.font = menuSkin.font;
		rightStyle.alignment = TextAnchor.UpperLeft;
		rightStyle.normal.textColor = new Color(1, 1, 1);

		if (Screen.height <= 520)
		{
			leftStyle.fontSize = 25;
			rightStyle.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			rightStyle.fontSize = 25;
			leftStyle.fontSize = 25;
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
		// The thumb is sized from sliderThumbSize, 2 wider than tall. The negative top padding
		// lifts the track by a fifth of the thumb size, rounded up.
		GUI.skin.horizontalSliderThumb.fixedWidth = Tools.ScaleScalar(sliderThumbSize + 2);
		GUI.skin.horizontalSliderThumb.fixedHeight = Tools.ScaleScalar(sliderThumbSize);
		GUI.skin.horizontalSlider.padding = new RectOffset(0, 0, -Mathf.CeilToInt(Tools.ScaleScalar(sliderThumbSize / 5)), 0);

		var offsetY = 0.0f;


		GUI.Label(Tools.ScaledRect(optionsPos.x - optionsPadding.x, optionsPos.y + offsetY, 200, 50), "Sound", leftStyle);
		// The row labelled Sound drives musicVolume; audioVolume only passes on the value loaded
		// at Start.
		musicVolume = GUI.HorizontalSlider(Tools.ScaledRect(optionsPos.x + optionsPadding.x, optionsPos.y + offsetY + 2, 135, 12), musicVolume, 0.0f, 1.0f);
		offsetY += optionsPadding.y;


		Debug.Log ("audioVolume" + audioVolume);
		// This runs on every OnGUI call, which Unity makes several times per frame, so volumes are
		// saved and reloaded continuously while the screen is open.
		AudioController.SoundVolume = audioVolume;
		AudioController.MusicVolume = musicVolume;
		AudioController.SaveVolumes();
		AudioController.LoadVolumes();
		// A second advance leaves an empty row before the tutorial row.
		offsetY += optionsPadding.y;
		//tutorial
		GUI.Label(Tools.ScaledRect(optionsPos.x - optionsPadding.x, optionsPos.y + offsetY, 200, 50), "Tutorial", leftStyle);

		// Buttons switch to optionsMenuSkin, with the same size rule as above.
		GUI.skin = optionsMenuSkin;
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 50;
			GUI.skin.label.fontSize = 50;
		}
		else
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		// The button shows the current state and toggles it in memory; the new state is saved only
		// on Back.
		if (AudioController.ButtonSound(Tools.ScaledRect(optionsPos.x + optionsPadding.x - 35, optionsPos.y + offsetY - 10, 60, 35), tutorial ? "On" : "Off"))
		{
			tutorial = !tutorial;
		}
		offsetY += optionsPadding.y;

		GUI.skin = menuSkin;
		GUI.skin = optionsMenuSkin;
		if (Screen.height <= 520)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height <= 1200)
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
		else if (Screen.height >= 2000)
		{
			GUI.skin.button.fontSize = 50;
			GUI.skin.label.fontSize = 50;
		}
		else
		{
			GUI.skin.button.fontSize = 25;
			GUI.skin.label.fontSize = 25;
		}
	}

	private void OnEnable()
	{

	}



	private void OnDisable()
	{
		
	}


	#endregion
}
