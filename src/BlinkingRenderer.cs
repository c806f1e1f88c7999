using UnityEngine;

/// <summary>
/// While enabled, hides and shows the renderers under its object every period seconds; shows them
/// again when disabled.
/// </summary>
public class BlinkingRenderer : MonoBehaviour
{
	public float period;

	private float switchTime;
	private bool visible = true;

	private void Update()
	{
		if (Time.time - switchTime < period)
		{
			return;
		}
		switchTime = Time.time;
		visible = !visible;
		SetVisible(transform, visible);
	}

	private void OnDisable()
	{
		visible = true;
		SetVisible(transform, true);
	}

	private static void SetVisible(Transform t, bool value)
	{
		if (t.renderer != null)
		{
			t.renderer.enabled = value;
		}
		for (var i = 0; i < t.childCount; i++)
		{
			SetVisible(t.GetChild(i), value);
		}
	}
}
