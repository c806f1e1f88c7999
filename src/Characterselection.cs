/*
 * Drives the character-selection screen from clicks on several button objects that share this
 * script, each identified by its object name. Next and previous step through the character array
 * by showing one entry and hiding its neighbour. The shown index lives in PlayerPrefs so that
 * every button instance reads the same value. Selecting copies that index into
 * characterselectionvalue, which other scripts can read through the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Characterselection : MonoBehaviour {

	/// <summary>
	/// These references are set in the inspector and switched on and off to move between the menu
	/// and the selection panel.
	/// </summary>
	public GameObject mainmenu;
	public GameObject selectionpanel;
	public GameObject selectbutton;
     public GameObject[] character;
	/// <summary>
	/// Index 0 is the next button and index 1 is the previous button.
	/// </summary>
	public GameObject[] nextpriviousbutton;
	public int characterselectionvalue;
	public GameObject locationpanel;
	public GameObject mainscreencharacter;
	bool FirstTime = true;
	public static Characterselection instance;

	int i;
	int j;
	int value;
	static Dictionary<string, int> df;
	int k;

	void Start () {
		instance = this;
	}

	void Update () {
		
	}

	void OnMouseDown() {
		Debug.Log (gameObject.name);
		// Every button instance runs this same method, and the case is chosen by the clicked
		// object's name.
		switch (gameObject.name) {
		case "Character selection":
		{
			// PlayerPrefs key "j" holds the shown character index between clicks; opening the
			// panel resets it to 0 and shows the first character again.
			PlayerPrefs.SetInt("j",0);
			for (k = 0; k < character.Length; k++)
				character[k].SetActive(k == 0);
			nextpriviousbutton[0].SetActive(true);
			nextpriviousbutton[1].SetActive(false);
			mainmenu.SetActive(false);
			selectionpanel.SetActive(true);
			mainscreencharacter.SetActive(false);
			break;
		}
		case "back":
		{
			mainmenu.SetActive(true);
			selectbutton.SetActive(true);
			selectionpanel.SetActive(false);
			break;
		}
		case "next":
		{
			nextpriviousbutton[1].SetActive(true);
			// Example: at index 2, next shows character 3, hides character 2, stores 3, and then
			// hides the next button because 3 is the last index it allows.
			i = PlayerPrefs.GetInt("j");
			Debug.Log("next" +i);
			i++;
			Debug.Log (i);
			character[i].SetActive(true);
			character[i-1].SetActive(false);
			PlayerPrefs.SetInt("j",i);
		
		if(i == 3)
		{
			nextpriviousbutton[0].SetActive(false);
				nextpriviousbutton[1].SetActive(true);
		}
		Debug.Log("next later"+PlayerPrefs.GetInt("j"));
			break;
		}
		
		case "privious":
		{
			nextpriviousbutton[0].SetActive(true);
			// This reverses the next step. Reaching index 0 hides the previous button, so the
			// index cannot go below 0.
			j = PlayerPrefs.GetInt("j");
			Debug.Log("privious" +j);
			j =j-1;
			Debug.Log(j);
			character[j+1].SetActive(false);
			character[j].SetActive(true);

			PlayerPrefs.SetInt("j",j);
			if(j == 0)
		{
			nextpriviousbutton[1].SetActive(false);
			nextpriviousbutton[0].SetActive(true);
		}
			break;
		}
		
		case "selectchar":
			// This falls back to 0 if no index has been stored yet.
			characterselectionvalue=PlayerPrefs.GetInt("j",0);
				selectionpanel.SetActive(false);
				mainmenu.SetActive(true);
				selectbutton.SetActive(true);
				mainscreencharacter.SetActive(true);
			Debug.Log("........"+characterselectionvalue);
			break;
		}
		
		Debug.Log ("button is pressed");
		
	
	}

/// <summary>
/// Each button hides selectbutton when the mouse is released over it.
/// </summary>
void OnMouseUp()
	{
		Debug.Log("uppppp");
		selectbutton.SetActive (false);
	}
}
