using UnityEngine;

/// <summary>
/// Recognises a swipe of the first touch once it has moved SwipeLength of the screen's height from
/// where it began; IsInput tells it until this controller's next Update. The scene puts it on any
/// active object and gives it to PersonController.inputController.
/// </summary>
public class InputController : MonoBehaviour
{
	#region Constants

	private const float SwipeLength = 0.05f;

	#endregion

	#region Types

	public enum InputType
	{
		SwipeUp,
		SwipeDown,
		SwipeLeft,
		SwipeRight
	}

	#endregion

	#region Fields

	private InputType? input;
	private Vector2 touchStart;
	private bool swiped;

	#endregion

	public bool IsInput(InputType type)
	{
		return input == type;
	}

	private void Update()
	{
		input = null;
		if (Input.touchCount == 0)
		{
			return;
		}
		var touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
		{
			touchStart = touch.position;
			swiped = false;
		}
		var delta = touch.position - touchStart;
		if (swiped || delta.magnitude < SwipeLength * Screen.height)
		{
			return;
		}
		swiped = true;
		// Touch positions count y from the bottom, so a positive y is a swipe up.
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			input = delta.x > 0 ? InputType.SwipeRight : InputType.SwipeLeft;
		}
		else
		{
			input = delta.y > 0 ? InputType.SwipeUp : InputType.SwipeDown;
		}
	}
}
