using UnityEngine;

public class AdunionEntry : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key; Home quits too.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}	
		
		if(Input.GetKeyDown(KeyCode.Home))
		{
			Application.Quit();
		}
	}
}
