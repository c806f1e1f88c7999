// Stand-in for the Unity engine: immediate-mode GUI, skins and styles, GUIText and GUITexture. Each
// frame's pass records what was drawn; a tap fed by the host goes to the first button or slider drawn
// whose visible rect holds it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public RectOffset padding = new RectOffset();
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
		}
	}

	/// <summary>Every style of a skin exists.</summary>
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar" };
	}

	/// <summary>One thing drawn by the GUI pass: its kind, its text or [texture name], and its visible screen rect.</summary>
	public sealed class DrawnElement
	{
		public string Kind, Text;
		public Rect Rect;
		public override string ToString() { return Kind + " " + Text + " " + Rect; }
	}

	public static class GUI
	{
		private static GUISkin current, defaultSkin;
		private static readonly Stack<Rect> clips = new Stack<Rect>();
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		private static Vector2 offset;
		private static Rect clip;
		private static Vector2? queuedTap, tap;
		private static Vector2 lastTap;
		internal static List<DrawnElement> drawing = new List<DrawnElement>(), drawn = new List<DrawnElement>();

		/// <summary>
		/// Nothing in this stub reads color, backgroundColor or depth beyond resetting them for
		/// each script, so they change neither what is recorded nor which control takes a tap; in
		/// Unity the colours tint what is drawn and depth orders the GUI of different scripts.
		/// </summary>
		public static Color color = Color.white, backgroundColor = Color.white;
		public static int depth;

		public static GUISkin skin
		{
			get { return current ?? (current = defaultSkin ?? (defaultSkin = new GUISkin { name = "default" })); }
			set { current = value; }
		}

		internal static void Reset() { current = defaultSkin = null; queuedTap = tap = null; drawing.Clear(); drawn.Clear(); }
		internal static void QueueTap(Vector2 point) { queuedTap = point; }

		internal static void BeginPass()
		{
			tap = queuedTap;
			queuedTap = null;
			drawing = new List<DrawnElement>();
		}

		/// <summary>Each behaviour's OnGUI starts with the default skin, white colours and no groups.</summary>
		internal static void BeginScript()
		{
			current = null;
			color = backgroundColor = Color.white;
			depth = 0;
			clips.Clear(); offsets.Clear();
			offset = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
		}

		internal static void EndPass()
		{
			drawn = drawing;
			tap = null;
		}

		private static Rect Visible(Rect r)
		{
			r.x += offset.x;
			r.y += offset.y;
			float x0 = Mathf.Max(r.x, clip.x), y0 = Mathf.Max(r.y, clip.y);
			float x1 = Mathf.Min(r.xMax, clip.xMax), y1 = Mathf.Min(r.yMax, clip.yMax);
			return new Rect(x0, y0, Mathf.Max(0, x1 - x0), Mathf.Max(0, y1 - y0));
		}

		private static Rect Record(string kind, Rect r, string text)
		{
			var v = Visible(r);
			if (v.width > 0 && v.height > 0) drawing.Add(new DrawnElement { Kind = kind, Text = text, Rect = v });
			return v;
		}

		private static bool Takes(Rect visible)
		{
			if (!tap.HasValue || visible.width <= 0 || visible.height <= 0 || !visible.Contains(tap.Value)) return false;
			lastTap = tap.Value;
			tap = null;
			return true;
		}

		private static string Name(Texture t) { return t == null ? "[]" : "[" + t.name + "]"; }
		private static string Text(string text, GUIStyle style)
		{
			return !string.IsNullOrEmpty(text) || style == null || style.normal.background == null ? text : Name(style.normal.background);
		}

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Takes(Record("Button", position, Text(text, style))); }
		public static bool Button(Rect position, Texture image) { return Button(position, image, skin.button); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Takes(Record("Button", position, Name(image))); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, Text(text, style)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, Name(image)); }

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }

		/// <summary>A tap inside sets the value under the point.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			var v = Record("Slider", position, value.ToString("0.00"));
			if (!Takes(v)) return value;
			var full = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			// Only a tap in one pass moves the value here, mapped linearly across the whole track;
			// Unity's slider also follows the mouse while it is dragged.
			return Mathf.Lerp(leftValue, rightValue, (lastTap.x - full.x) / full.width);
		}

		public static void BeginGroup(Rect position)
		{
			clips.Push(clip);
			offsets.Push(offset);
			clip = Visible(position);
			offset += new Vector2(position.x, position.y);
		}
		public static void EndGroup()
		{
			clip = clips.Pop();
			offset = offsets.Pop();
		}

		/// <summary>Clips to position and shifts the content by the scroll position, kept within the view.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal = false, bool alwaysShowVertical = false)
		{
			// alwaysShowHorizontal and alwaysShowVertical are ignored and no scrollbars are drawn
			// or recorded, whereas Unity draws scrollbars for a view larger than the position
			// rect.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			clips.Push(clip);
			offsets.Push(offset);
			clip = Visible(position);
			offset += new Vector2(position.x + viewRect.x - scrollPosition.x, position.y + viewRect.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() { EndGroup(); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public TextAnchor anchor;
		public Material material = new Material();
		public Color color { get { return material.color; } set { material.color = value; } }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
