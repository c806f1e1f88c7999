using UnityEngine;

/// <summary>
/// Screen helpers. Rects are given in design units, which are scaled by the screen's height
/// against DesignHeight, so a layout keeps its proportions on every device.
/// </summary>
public static class Tools
{
	#region Constants

	private const float DesignHeight = 480f;

	#endregion

	#region Scaling

	public static float ScreenHeightCoefficient
	{
		get { return Screen.height / DesignHeight; }
	}

	public static float ScaleScalar(float value)
	{
		return value * ScreenHeightCoefficient;
	}

	/// <summary>
	/// With fromCenterX, x is the rect's centre counted from the screen's horizontal centre, so
	/// -45 and 45 are mirrored and 0 is centred; otherwise x counts from the left. fromCenterY does
	/// the same for y, which otherwise counts from the top. A GUITexture's pixelInset is only
	/// scaled, since it is already placed around the texture's anchor.
	/// </summary>
	public static Rect ScaledRect(float x, float y, float width, float height, bool fromCenterX = true, bool fromCenterY = false, bool pixelInset = false)
	{
		var rect = new Rect(ScaleScalar(x), ScaleScalar(y), ScaleScalar(width), ScaleScalar(height));

		if (!pixelInset && fromCenterX)
		{
			rect.x += (Screen.width - rect.width) / 2;
		}
		if (!pixelInset && fromCenterY)
		{
			rect.y += (Screen.height - rect.height) / 2;
		}
		return rect;
	}

	public static Rect ScaleRect(Rect rect, bool fromCenterX = true, bool fromCenterY = false)
	{
		return ScaledRect(rect.x, rect.y, rect.width, rect.height, fromCenterX, fromCenterY);
	}

	/// <summary>
	/// Touch positions count y from the bottom of the screen, GUI rects from the top.
	/// </summary>
	public static bool IsInsideRect(Vector2 touch, Rect guiRect)
	{
		return guiRect.Contains(new Vector2(touch.x, Screen.height - touch.y));
	}

	#endregion

	#region Misc

	/// <summary>
	/// Sets the clip's speed so that it plays in the given seconds.
	/// </summary>
	public static void SetAnimationDuration(Animation animation, string clip, float seconds)
	{
		animation[clip].speed = animation[clip].length / seconds;
	}

	public static bool RandomBool
	{
		get { return Random.value < 0.5f; }
	}

	#endregion
}
