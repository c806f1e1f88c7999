using UnityEngine;

/// <summary>
/// Animationspeed.
/// </summary>
public class animationspeed : MonoBehaviour {
	
	// Use this for initialization
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		// Setting the default Animation speed on the start of the GameObject
		gameObject.animation["flying"].speed = 1.7f;
	}
	
	// Update is called once per frame
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	
	}
}
