using UnityEngine;
/// <summary>
/// Holds the number of alphabets collected by the Player.
/// </summary>
public class textvalue : MonoBehaviour {
		
		public int alphabetcollected;
		public static textvalue instance;
		// Use this for initialization
		void Start () {
				// Holds the last textvalue whose Start ran; null until one has.
				instance = this;
		}
	
		// Update is called once per frame
		void Update () {
	
		}
}
