// Stand-in for the Unity engine: Input, Event and the immediate-mode GUI (records what is drawn, answers scripted clicks).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds only some of Unity's key codes, with the same numeric values Unity gives them.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public static class Input
	{
		// off screen, so that no hover effect fires unless the host points somewhere
		static readonly Vector3 Away = new Vector3 (-1000f, -1000f, 0f);

		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode> (), s_PendingKeys = new HashSet<KeyCode> ();
		static HashSet<string> s_Buttons = new HashSet<string> (), s_PendingButtons = new HashSet<string> ();
		static bool[] s_Mouse = new bool[3], s_PendingMouse = new bool[3];
		static string s_Input = "", s_PendingInput = "";
		static Vector3 s_MousePosition = Away;
		static Vector3? s_PendingMousePosition;
		internal static List<Vector3> s_Clicks = new List<Vector3> ();
		static List<Vector3> s_PendingClicks = new List<Vector3> ();

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static string inputString { get { return s_Input; } }

		public static bool GetKeyDown (KeyCode key) { return s_Keys.Contains (key); }
		/// <summary>
		/// A name that was never pressed just gives false here, whereas Unity throws an
		/// ArgumentException for a button not set up in its Input Manager.
		/// </summary>
		public static bool GetButtonDown (string buttonName) { return s_Buttons.Contains (buttonName); }
		public static bool GetMouseButtonDown (int button) { return button >= 0 && button < 3 && s_Mouse[button]; }
		// Unity's buttons fire on the release, a frame after the press: code after a fired button no longer sees the press
		internal static bool ReleasedOnButton () { s_Mouse[0] = false; return true; }

		// ---- the host's side: input for the next frame ----

		// Return and Backspace also reach inputString, as in Unity ("\n" and "\b")
		public static void PressKey (KeyCode key) { s_PendingKeys.Add (key); if (key == KeyCode.Return || key == KeyCode.Backspace) s_PendingInput += key == KeyCode.Return ? "\n" : "\b"; }
		public static void PressButton (string name) { s_PendingButtons.Add (name); }
		public static void Type (string text) { s_PendingInput += text; }

		// mouse button 0 goes down at a screen point (pixels, y up); the GUI gets a click there too
		public static void Click (Vector3 screenPoint)
		{
			s_PendingMousePosition = screenPoint;
			s_PendingMouse[0] = true;
			s_PendingClicks.Add (screenPoint);
		}

		internal static void Reset ()
		{
			s_Keys.Clear ();
			s_PendingKeys.Clear ();
			s_Buttons.Clear ();
			s_PendingButtons.Clear ();
			s_Mouse = new bool[3];
			s_PendingMouse = new bool[3];
			s_Input = "";
			s_PendingInput = "";
			s_MousePosition = Away;
			s_PendingMousePosition = null;
			s_Clicks.Clear ();
			s_PendingClicks.Clear ();
		}

		internal static void BeginFrame ()
		{
			HashSet<KeyCode> k = s_Keys;
			s_Keys = s_PendingKeys;
			s_PendingKeys = k;
			HashSet<string> b = s_Buttons;
			s_Buttons = s_PendingButtons;
			s_PendingButtons = b;
			bool[] m = s_Mouse;
			s_Mouse = s_PendingMouse;
			s_PendingMouse = m;
			s_Input = s_PendingInput;
			s_PendingInput = "";
			if (s_PendingMousePosition.HasValue)
				s_MousePosition = s_PendingMousePosition.Value;
			s_PendingMousePosition = null;
			List<Vector3> c = s_Clicks;
			s_Clicks = s_PendingClicks;
			s_PendingClicks = c;
		}

		internal static void EndFrame ()
		{
			s_Keys.Clear ();
			s_Buttons.Clear ();
			s_Mouse[0] = s_Mouse[1] = s_Mouse[2] = false;
			s_Input = "";
			if (s_Clicks.Count > 0)
				s_MousePosition = Away;
			s_Clicks.Clear ();
		}
	}

	public enum EventType
	{
		MouseDown = 0,
		Repaint = 7,
		Layout = 8
	}

	public sealed class Event
	{
		internal static Event s_Current = new Event (EventType.Layout, Input.mousePosition);

		internal Vector2 m_ScreenPosition;

		public EventType type { get; set; }
		// GUI coordinates (y down), relative to the current group
		public Vector2 mousePosition { get; set; }

		internal Event (EventType type, Vector3 screenMouse)
		{
			this.type = type;
			mousePosition = new Vector2 (screenMouse.x, Screen.height - screenMouse.y);
			m_ScreenPosition = mousePosition;
		}

		/// <summary>
		/// This is never null here, even outside OnGUI, where Unity gives null; after Reset it is a
		/// Layout event at the current mouse position.
		/// </summary>
		public static Event current { get { return s_Current; } }

		internal static void Reset () { s_Current = new Event (EventType.Layout, Input.mousePosition); }
	}

	public class Texture : Object
	{
		int m_Width;
		int m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Only the size is kept and no pixel data exists, so a picture is known by its name alone.
		/// </summary>
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }

		public GUIStyle () { }
	}

	public sealed class GUISkin : Object
	{
	}

	public sealed class GUIText : Behaviour
	{
		public string text { get; set; }
		public Color color { get; set; }
	}

	public static class GUI
	{
		static GUISkin s_Skin;
		static List<Rect> s_Groups = new List<Rect> ();
		static bool s_Repaint;
		internal static List<string> s_Drawn = new List<string> ();
		internal static List<KeyValuePair<string, Rect>> s_Buttons = new List<KeyValuePair<string, Rect>> ();
		static List<string> s_Drawing = new List<string> ();
		static List<KeyValuePair<string, Rect>> s_ButtonsDrawing = new List<KeyValuePair<string, Rect>> ();
		internal static List<KeyValuePair<string, Rect>> s_Pictures = new List<KeyValuePair<string, Rect>> ();
		static List<KeyValuePair<string, Rect>> s_PicturesDrawing = new List<KeyValuePair<string, Rect>> ();

		// scale and offset of everything drawn after it (rotation is not applied)
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static GUISkin skin {
			get {
				if (s_Skin == null)
					s_Skin = new GUISkin ();
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		internal static void Reset ()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			backgroundColor = Color.white;
			contentColor = Color.white;
			s_Skin = null;
			s_Groups.Clear ();
			s_Drawn.Clear ();
			s_Buttons.Clear ();
			s_Drawing.Clear ();
			s_ButtonsDrawing.Clear ();
			s_Pictures.Clear ();
			s_PicturesDrawing.Clear ();
		}

		internal static void BeginPass (bool repaint)
		{
			s_Repaint = repaint;
			if (repaint) {
				s_Drawing.Clear ();
				s_ButtonsDrawing.Clear ();
				s_PicturesDrawing.Clear ();
			}
		}

		// each script's OnGUI starts at the top level
		internal static void BeginCall ()
		{
			while (s_Groups.Count > 0)
				EndGroup ();
		}

		internal static void EndPass ()
		{
			BeginCall ();
			if (s_Repaint) {
				s_Drawn = new List<string> (s_Drawing);
				s_Buttons = new List<KeyValuePair<string, Rect>> (s_ButtonsDrawing);
				s_Pictures = new List<KeyValuePair<string, Rect>> (s_PicturesDrawing);
			}
			s_Repaint = false;
		}

		static Vector2 Origin { get { return s_Groups.Count == 0 ? new Vector2 (0, 0) : new Vector2 (s_Groups[s_Groups.Count - 1].x, s_Groups[s_Groups.Count - 1].y); } }

		// groups are kept in GUI coordinates; the matrix takes them to the screen
		static Rect Apply (Rect r)
		{
			Matrix4x4 m = matrix;
			return new Rect (r.x * m.m00 + m.m03, r.y * m.m11 + m.m13, r.width * m.m00, r.height * m.m11);
		}

		static Rect ToScreen (Rect r)
		{
			Vector2 o = Origin;
			return Apply (new Rect (r.x + o.x, r.y + o.y, r.width, r.height));
		}

		// visible: a text begins inside the screen and the open groups (what runs past them is clipped), a picture or button overlaps them;
		// and not fully transparent (the content colour counts for texts only)
		static bool Visible (Rect abs, bool text)
		{
			if (color.a <= 0f || (text && contentColor.a <= 0f))
				return false;
			if (!Shows (abs, new Rect (0, 0, Screen.width, Screen.height), text))
				return false;
			foreach (Rect g in s_Groups)
				if (!Shows (abs, Apply (g), text))
					return false;
			return true;
		}

		static bool Shows (Rect a, Rect b, bool begins)
		{
			if (begins)
				return a.x >= b.x && a.y >= b.y && a.x < b.x + b.width && a.y < b.y + b.height;
			return a.width > 0 && a.height > 0 && a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		// the visible part of a rect: where a click on it lands
		static Rect VisiblePart (Rect abs)
		{
			float x0 = Math.Max (abs.x, 0), y0 = Math.Max (abs.y, 0);
			float x1 = Math.Min (abs.x + abs.width, Screen.width), y1 = Math.Min (abs.y + abs.height, Screen.height);
			foreach (Rect gui in s_Groups) {
				Rect g = Apply (gui);
				x0 = Math.Max (x0, g.x);
				y0 = Math.Max (y0, g.y);
				x1 = Math.Min (x1, g.x + g.width);
				y1 = Math.Min (y1, g.y + g.height);
			}
			return new Rect (x0, y0, x1 - x0, y1 - y0);
		}

		static void Record (Rect position, string text)
		{
			if (s_Repaint && !string.IsNullOrEmpty (text) && Visible (ToScreen (position), true))
				s_Drawing.Add (text);
		}

		static void RecordPicture (Rect position, Texture image)
		{
			if (!s_Repaint || image == null || string.IsNullOrEmpty (image.name) || !Visible (ToScreen (position), false))
				return;
			s_Drawing.Add ("(picture: " + image.name + ")");
			s_PicturesDrawing.Add (new KeyValuePair<string, Rect> (image.name, ToScreen (position)));
		}

		static bool Clicked (Rect position, string label)
		{
			Rect abs = ToScreen (position);
			if (s_Repaint && Visible (abs, false))
				s_ButtonsDrawing.Add (new KeyValuePair<string, Rect> (label ?? "", VisiblePart (abs)));
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseDown)
				return false;
			Vector2 p = e.m_ScreenPosition;
			foreach (Rect g in s_Groups)
				if (!Apply (g).Contains (p))
					return false;
			return abs.Contains (p) && Input.ReleasedOnButton ();
		}

		public static void BeginGroup (Rect position) { BeginGroup (position, null); }

		/// <summary>
		/// The style is ignored, so no background is drawn as Unity would draw one for a style;
		/// only the clip rect and the event's mouse offset change.
		/// </summary>
		public static void BeginGroup (Rect position, GUIStyle style)
		{
			Vector2 o = Origin;
			s_Groups.Add (new Rect (position.x + o.x, position.y + o.y, position.width, position.height));
			if (Event.current != null) {
				Vector2 m = Event.current.mousePosition;
				Event.current.mousePosition = new Vector2 (m.x - position.x, m.y - position.y);
			}
		}

		public static void EndGroup ()
		{
			if (s_Groups.Count == 0)
				return;
			Rect abs = s_Groups[s_Groups.Count - 1];
			s_Groups.RemoveAt (s_Groups.Count - 1);
			Vector2 o = Origin;
			if (Event.current != null) {
				Vector2 m = Event.current.mousePosition;
				Event.current.mousePosition = new Vector2 (m.x + abs.x - o.x, m.y + abs.y - o.y);
			}
		}

		public static void Label (Rect position, string text) { Record (position, text); }
		/// <summary>
		/// Every Label, Box and Button overload here ignores its style: nothing is drawn or laid
		/// out, and the text is only recorded on a repaint pass.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style) { Record (position, text); }
		public static void Label (Rect position, Texture image) { RecordPicture (position, image); }

		public static void Box (Rect position, string text) { Record (position, text); }
		public static void Box (Rect position, string text, GUIStyle style) { Record (position, text); }
		public static void Box (Rect position, Texture image) { RecordPicture (position, image); }

		public static void DrawTexture (Rect position, Texture image) { RecordPicture (position, image); }

		public static bool Button (Rect position, string text) { return Button (position, text, null); }

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty (text))
				Record (position, "[" + text + "]");
			return Clicked (position, text);
		}

		public static bool Button (Rect position, Texture image) { return Button (position, image, null); }

		public static bool Button (Rect position, Texture image, GUIStyle style)
		{
			string label = image == null ? "" : image.name;
			if (!string.IsNullOrEmpty (label))
				Record (position, "[(picture: " + label + ")]");
			return Clicked (position, label);
		}
	}
}
