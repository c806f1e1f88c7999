/*
 * Swings a collectible letter side to side while tilting it. When any collider enters its trigger,
 * it plays the letter's sound, hides itself, and adds one to the shared collected count, which is
 * saved and shown on screen.
 */
using UnityEngine;

public class AlphabetScript : MonoBehaviour {
	/// <summary>
	/// Direction flag. It starts false, so the letter first moves right and tilts up, and Update
	/// flips it at each end of the swing.
	/// </summary>
	bool left=false;
	public int AlphabetIndex;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(left)
		{
			// Moves left at 2 units per second and lowers the z tilt by 70 degrees per second, so
			// both change smoothly whatever the frame rate.
			transform.localPosition=new Vector3(transform.localPosition.x-Time.deltaTime*2f,transform.localPosition.y,transform.localPosition.z);
			transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z-Time.deltaTime*70);

			// Unity keeps localEulerAngles within 0 to 360, so a falling tilt passes 0, wraps to
			// 359, and keeps dropping. Once it falls below 330 (about minus 30 degrees), this test
			// is true and the swing turns back.
			if(transform.localEulerAngles.z > 32 && transform.localEulerAngles.z <330 ||transform.localEulerAngles.x < -30 )
			{
				left=false;
			}
		}
		else
		{
			transform.localPosition=new Vector3(transform.localPosition.x+Time.deltaTime*2,transform.localPosition.y,transform.localPosition.z);
			transform.localEulerAngles=new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z+Time.deltaTime*70);
			// From z equal to 0, the tilt passes 30 after about 0.43 seconds (30/70). The upper
			// bound of 330 keeps a wrapped negative tilt from triggering the turn.
			if(transform.localEulerAngles.z > 30 )
			{
				if(transform.localEulerAngles.z <=330)
				left=true;
			}
		}
	}

	//function for detecting collision with player.
	void OnTriggerEnter(Collider other)
	{
		// AlphabetIndex selects the clip in AlphabetSoundList, so it must lie within that array.
		AlphabetSound.instance.PlaySound (AlphabetIndex);
		gameObject.SetActive (false);
     		textvalue.instance.alphabetcollected=textvalue.instance.alphabetcollected+1;
             Debug.Log("alphabet count"+textvalue.instance.alphabetcollected);
			  // The running total is stored under the key "alphabet collected" after each pickup.
			  PlayerPrefs.SetInt("alphabet collected",textvalue.instance.alphabetcollected);

		GameObject.Find ("alphabet text").GetComponent<GUIText> ().text = textvalue.instance.alphabetcollected.ToString ();
	}


}
