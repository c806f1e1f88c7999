using UnityEngine;
/// <summary>
/// Timer.
/// Used to initialize the Timer and get the Timer updated for every one second.
/// </summary>
public class timer : MonoBehaviour
{
		
		/// <summary>
		/// The starttime.
		/// Holds the time at which the timer was created
		/// </summary>
		private float starttime ;
		
		/// <summary>
		/// The texttime.
		/// Holds the formatted time for display
		/// </summary>
		private string texttime;
		
		/// <summary>
		/// The count.
		/// The count which is incremented for every second which is nothing but 
		/// the sec and coverted into Minutes and Seconds to display
		/// </summary>
		public int count;
		public static timer instance;
		
		/// <summary>
		/// The min.
		/// Stores the Seconds to Minutes
		/// </summary>
		public int min;
		
		/// <summary>
		/// The sec.
		/// Stored the Second part for the Time
		/// </summary>
		public int sec ;
		
		
		/// <summary>
		/// The stop timer.
		/// While set, the Timer does not count and is reset to zero.
		/// </summary>
		[HideInInspector]
		public bool stopTimer = false;
		
		
		/// <summary>
		/// Awake this instance.
		/// Records the start time.
		/// </summary>
		void Awake ()
		{
				starttime = Time.time;
				Debug.Log ("timer" + starttime);
		}
		
		// Use this for initialization
		/// <summary>
		/// Start this instance.
		/// Calls ShowTimer immediately and then once every second
		/// using Unity's InvokeRepeating.
		/// </summary>
		void Start ()
		{
				
				instance = this;
				// Zero delay runs the first tick at once, so the display reads 00:01 right after
				// Start, not 00:00.
				InvokeRepeating ("ShowTimer", 0, 1.0f);
		}
		
		/// <summary>
		/// Shows the timer.
		/// Time is appended with 0's for minutes and sec.
		/// for example 3 mins will be displayed as 03:00 not 3:00
		/// </summary>
		private void ShowTimer ()
		{
				if (!stopTimer) {
						count = count + 1;
						// Example: count 75 gives min 1 and sec 15.
						min = count / 60;
						sec = count % 60;
						if (sec < 10) {
								// Seconds below 10 get a leading zero; minutes only while below
								// 10, e.g. count 65 gives 01:05.
								texttime = string.Format ("{0}{1}:{2}{3}", min < 10 ? "0" : "", min.ToString (), "0", sec.ToString ());
						} else if (min < 10) {
								// Seconds are already two digits here, e.g. count 75 gives 01:15.
								texttime = string.Format ("{0}{1}:{2}", "0", min.ToString (), sec.ToString ());
						} else {
								texttime = string.Format ("{0}:{1}", min.ToString (), sec.ToString ());
						}	
						guiText.text = texttime;
				} else { 
						// Each tick while stopped holds count at zero, so counting restarts at
						// 00:01 once stopTimer clears.
						count = 0;
						min = count / 60;
						sec = count % 60;
						texttime = string.Format ("{0}{1}:{2}{3}", "0", min.ToString (), "0", sec.ToString ());
						guiText.text = texttime;
				}
		}
		
		/// <summary>
		/// Initializes the time.
		/// </summary>
		public void InitializeTime ()
		{
				texttime = "00:00";
		}

}
