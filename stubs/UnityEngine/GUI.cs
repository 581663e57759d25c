// Stand-in for the Unity engine: the immediate-mode GUI and input. Each call records what it draws
// with its absolute, clipped rect; a button answers a touch that began this frame inside it, and a
// scroll view keeps its position within its content.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;

		public Touch (Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}
	}

	/// <summary>Touches are in screen pixels with y up; the host feeds them for one frame.</summary>
	public static class Input
	{
		public static List<Touch> touches = new List<Touch> ();
		public static KeyCode? keyDown;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;

		public GUIStyle (string name)
		{
			this.name = name;
		}

		public static GUIStyle none = new GUIStyle ("none");

		public static implicit operator GUIStyle (string name)
		{
			GUIStyle style = GUI.skin == null ? null : GUI.skin.FindStyle (name);
			return style ?? new GUIStyle (name);
		}
	}

	public class GUISkin : Object
	{
		public List<GUIStyle> customStyles = new List<GUIStyle> ();

		public GUIStyle FindStyle (string styleName)
		{
			return customStyles.Find (style => style.name == styleName);
		}
	}

	public static class GUI
	{
		public class Drawn
		{
			public string kind, style, text;
			public Rect rect;

			public Drawn (string kind, string style, string text, Rect rect)
			{
				this.kind = kind;
				this.style = style;
				this.text = text;
				this.rect = rect;
			}

			public override string ToString ()
			{
				return kind + " " + style + (text == string.Empty ? string.Empty : " \"" + text + "\"") + " " + rect;
			}
		}

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static List<Drawn> drawn = new List<Drawn> ();
		public static GUISkin skin;
		public static bool enabled = true;
		static List<Rect> clips = new List<Rect> ();
		static List<Vector2> origins = new List<Vector2> ();

		static Rect Clip { get { return clips.Count == 0 ? new Rect (0, 0, Screen.width, Screen.height) : clips [clips.Count - 1]; } }
		static Vector2 Origin { get { return origins.Count == 0 ? new Vector2 (0, 0) : origins [origins.Count - 1]; } }

		static Rect Place (Rect position)
		{
			return new Rect (position.x + Origin.x, position.y + Origin.y, position.width, position.height).Clip (Clip);
		}

		static Rect Draw (string kind, Rect position, string text, GUIStyle style)
		{
			Rect placed = Place (position);
			if (placed.width > 0 && placed.height > 0) {
				drawn.Add (new Drawn (kind, style.name, text, placed));
			}
			return placed;
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Rect placed = Draw ("Button", position, text, style);
			foreach (Touch touch in Input.touches) {
				if (enabled && touch.phase == TouchPhase.Began && placed.Contains (new Vector2 (touch.position.x, Screen.height - touch.position.y))) {
					return true;
				}
			}
			return false;
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Draw ("Label", position, text, style);
		}

		public static void Box (Rect position, string text, GUIStyle style)
		{
			Draw ("Box", position, text, style);
		}

		public static void BeginGroup (Rect position)
		{
			Rect placed = Place (position);
			clips.Add (placed);
			origins.Add (new Vector2 (position.x + Origin.x, position.y + Origin.y));
		}

		public static void EndGroup ()
		{
			clips.RemoveAt (clips.Count - 1);
			origins.RemoveAt (origins.Count - 1);
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			scrollPosition.x = Math.Clamp (scrollPosition.x, 0, Math.Max (0, viewRect.width - position.width));
			scrollPosition.y = Math.Clamp (scrollPosition.y, 0, Math.Max (0, viewRect.height - position.height));
			BeginGroup (position);
			origins [origins.Count - 1] = new Vector2 (Origin.x - scrollPosition.x - viewRect.x, Origin.y - scrollPosition.y - viewRect.y);
			return scrollPosition;
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView (position, scrollPosition, viewRect, GUIStyle.none, GUIStyle.none);
		}

		public static void EndScrollView ()
		{
			EndGroup ();
		}
	}
}
