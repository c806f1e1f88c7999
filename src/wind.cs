using UnityEngine;

public class wind : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// FixedUpdate runs on the fixed physics timestep, not once per frame.
	/// </summary>
	void FixedUpdate () {
	}
}
