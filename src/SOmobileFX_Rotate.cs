using UnityEngine;

public class SOmobileFX_Rotate : SOmobileFX_Abstract {

    public Vector3 rotation;

	// Update is called once per frame
	void Update () {
        // rotation is degrees per second per axis, applied in local space.
        singleTransform.Rotate(rotation * Time.deltaTime);
	}
}
