using UnityEngine;
/// <summary>
/// Selectionvalue.
/// Used for the Intialization of the Variables
/// </summary>
public class selectionvalue : MonoBehaviour
{
		/// <summary>
		/// The once.
		/// Set on the first Start only.
		/// </summary>
		private bool once = true;
		
		// Use this for initialization
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start ()
		{
				// Start runs once per component, so this block runs once per instance; each new
				// instance logs again.
				if (once) {
						Debug.Log ("setting zero here");
						once = false;	
				}
		}
		
		// Update is called once per frame
		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update ()
		{
		
		}
}
