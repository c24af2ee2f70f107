using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Runs one scene of the game on the stand-in engine, driven by commands (one a line):
//   wait <seconds>          let game time pass (50 frames a second)
//   frames <n>              run n frames
//   click <text>            click the GUI button whose label contains the text (in the next frame)
//   key <KeyCode>           press a key for one frame (e.g. key Return, key Space)
//   button <name>           press an input button for one frame (Forward, Back, Left, Right)
//   type <text>             type text (Input.inputString) for one frame
//   clickon <object>        mouse click where the object is on screen; the object under the mouse gets OnMouseDown
//   clickworld <x> <z>      mouse click on that ground point
//   enter <object>          the player enters the trigger object (OnTriggerEnter on both)
//   exit <object>           the player leaves the trigger object (OnTriggerExit on both)
//   collide <object>        the player touches the object (OnCollisionEnter on both)
//   show                    print the screen with the places of its buttons and pictures
// Empty lines and lines starting with # are skipped. Every command is followed by one frame.
// The output: Debug.Log lines, exceptions, scene loads, sounds, and the screen's texts whenever they change
// (once they have stayed the same for 10 frames, and before a scene load).
public static class Host
{
	static Action<string> s_Out;
	static List<string> s_LastScreen = new List<string> ();
	static List<string> s_Showing = new List<string> ();
	static int s_Steady;

	/// <summary>
	/// Runs without a line listener; the lines are still returned.
	/// </summary>
	public static List<string> Run (string scene, IEnumerable<string> commands) { return Run (scene, commands, null); }

	// Resets the engine, builds the scene, runs the commands; returns every output line (also passed to onLine as it comes).
	public static List<string> Run (string scene, IEnumerable<string> commands, Action<string> onLine)
	{
		List<string> lines = new List<string> ();
		s_Out = line => {
			lines.Add (line);
			if (onLine != null)
				onLine (line);
		};
		// numbers in texts and logs print the same on every machine
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// The default covers threads made later; CurrentCulture sets the thread already running.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Screen tracking starts empty each run, so an earlier run's last screen cannot keep the
		// first screen from printing.
		s_LastScreen = new List<string> ();
		s_Showing = new List<string> ();
		s_Steady = 0;
		Engine.Reset ();
		Engine.Output = s_Out;
		// Must be set before LoadScene: with no builder the scene counts as not built and the
		// engine stops.
		Engine.SceneBuilder = Scenes.Build;
		PersonalityDb.EnsureCreated ();
		Engine.LoadScene (scene);
		// One frame before any command, so Start and the first OnGUI passes have run and the
		// buttons exist.
		Frame ();
		foreach (string raw in commands) {
			// Set when a scene cannot be built or a script calls Engine.Stop; the remaining
			// commands are dropped.
			if (Engine.stopped)
				break;
			string line = raw.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			try {
				Command (line);
			} catch (FormatException) {
				Print ("bad command: " + line);
			} catch (IndexOutOfRangeException) {
				Print ("bad command: " + line);
			}
		}
		// Prints the last screen even if it has not stayed the same for Settled frames.
		if (!Engine.stopped)
			PrintScreen ();
		Engine.Quit ();
		// Later engine output goes back to the console instead of into this run's list.
		Engine.Output = Console.WriteLine;
		return lines;
	}

	static void Print (string line) { s_Out (line); }

	// The screen is printed when its texts have changed and then stayed the same for a few frames
	// (so that panels sliding or fading are not printed at every step), and before a scene load.
	const int Settled = 10;

	static void Frame ()
	{
		if (Engine.stopped)
			return;
		Engine.Frame ();
		if (Engine.stopped)
			return;
		List<string> screen = Engine.ScreenTexts ();
		if (Same (screen, s_Showing))
			s_Steady++;
		else {
			s_Showing = screen;
			s_Steady = 1;
		}
		// Once the count reaches Settled it keeps printing each frame, but PrintScreen drops
		// repeats. A pending load prints now, because the load happens at the start of the next
		// frame.
		if (s_Steady >= Settled || Engine.LoadingLevel != null)
			PrintScreen ();
	}

	static void PrintScreen ()
	{
		if (Same (s_Showing, s_LastScreen))
			return;
		s_LastScreen = s_Showing;
		Print ("screen:");
		foreach (string text in s_Showing)
			Print ("  | " + text.Replace ("\n", "\n  | "));
	}

	static bool Same (List<string> a, List<string> b)
	{
		if (a.Count != b.Count)
			return false;
		for (int i = 0; i < a.Count; i++)
			if (a[i] != b[i])
				return false;
		return true;
	}

	static void Frames (int n)
	{
		for (int i = 0; i < n && !Engine.stopped; i++)
			Frame ();
	}

	static void Command (string line)
	{
		int space = line.IndexOf (' ');
		string verb = space < 0 ? line : line.Substring (0, space);
		string arg = space < 0 ? "" : line.Substring (space + 1).Trim ();
		switch (verb) {
		case "wait":
			// Example: "wait 1.5" is 1.5 / 0.02 = 75 frames. Wait and frames add no further frame
			// after their own.
			Frames ((int)Math.Round (float.Parse (arg, CultureInfo.InvariantCulture) / Engine.FixedStep));
			return;
		case "frames":
			Frames (int.Parse (arg));
			return;
		case "click":
			Click (arg);
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse (arg, true, out key)) {
				Print ("key: no key named " + arg);
				return;
			}
			Input.PressKey (key);
			break;
		case "button":
			Input.PressButton (arg);
			break;
		case "type":
			Input.Type (arg);
			break;
		case "clickon":
			ClickOn (arg);
			break;
		case "clickworld":
			ClickWorld (arg);
			break;
		case "enter":
			Touch (arg, "OnTriggerEnter");
			break;
		case "exit":
			Touch (arg, "OnTriggerExit");
			break;
		case "collide":
			Touch (arg, "OnCollisionEnter");
			break;
		case "show":
			Show ();
			return;
		default:
			Print ("unknown command: " + line);
			return;
		}
		// The input given above is read by the scripts in this frame.
		Frame ();
	}

	static void Click (string text)
	{
		List<KeyValuePair<string, Rect>> buttons = Engine.ScreenButtons ();
		// An exact-case match on any button beats a case-insensitive one; otherwise the first
		// button drawn wins.
		foreach (StringComparison how in new StringComparison[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
			foreach (KeyValuePair<string, Rect> b in buttons)
				if (b.Key.IndexOf (text, how) >= 0) {
					// GUI rects have y down and the mouse has y up. Example: a centre at y 100
					// clicks at 800 - 100 = 700.
					Input.Click (new Vector3 (b.Value.center.x, Screen.height - b.Value.center.y, 0f));
					return;
				}
		Print ("click: no button \"" + text + "\" on screen");
	}

	// an object by name, active ones first
	static GameObject Named (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go != null)
			return go;
		foreach (GameObject o in Engine.AllObjects ())
			if (o.name == name)
				return o;
		return null;
	}

	static void ClickAtWorld (Vector3 point)
	{
		Camera cam = Camera.main;
		if (cam == null) {
			Print ("click: no main camera");
			return;
		}
		Vector3 s = cam.WorldToScreenPoint (point);
		Input.Click (new Vector3 (s.x, s.y, 0f));
	}

	static void ClickOn (string name)
	{
		GameObject go = Named (name);
		if (go == null) {
			Print ("clickon: no object named " + name);
			return;
		}
		Collider c = go.GetComponent<Collider> ();
		// The collider's centre is aimed at rather than the pivot, so the click ray meets the
		// collider.
		ClickAtWorld (c != null ? c.bounds.center : go.transform.position);
	}

	static void ClickWorld (string arg)
	{
		string[] xz = arg.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float x = float.Parse (xz[0], CultureInfo.InvariantCulture), z = float.Parse (xz[1], CultureInfo.InvariantCulture);
		// the ground's height there: the top of whatever is hit from above
		RaycastHit hit;
		// Finds ground between heights 1000 and -1000 on all layers; with nothing hit the click is
		// at height 0.
		float y = Physics.Raycast (new Vector3 (x, 1000f, z), Vector3.down, out hit, 2000f, -1) ? hit.point.y : 0f;
		ClickAtWorld (new Vector3 (x, y, z));
	}

	static void Touch (string name, string message)
	{
		GameObject other = Named (name);
		if (other == null) {
			Print (message + ": no object named " + name);
			return;
		}
		// With no tagged player, trigger messages carry a null collider and the player side is
		// skipped.
		GameObject player = GameObject.FindWithTag ("Player");
		if (message == "OnCollisionEnter") {
			// The touched object gets the message before the player.
			Engine.SendMessage (other, message, new Collision (player));
			Engine.SendMessage (player, message, new Collision (other));
		} else {
			Engine.SendMessage (other, message, player != null ? player.GetComponent<Collider> () : null);
			Engine.SendMessage (player, message, other.GetComponent<Collider> ());
		}
	}

	static void Show ()
	{
		Print ("show: scene " + Engine.loadedLevelName + ", time " + Time.time.ToString ("F2", CultureInfo.InvariantCulture));
		foreach (string text in Engine.ScreenTexts ())
			Print ("  | " + text.Replace ("\n", "\n  | "));
		foreach (KeyValuePair<string, Rect> b in Engine.ScreenButtons ())
			Print ("  button \"" + b.Key + "\" at " + b.Value);
		foreach (KeyValuePair<string, Rect> p in Engine.ScreenPictures ())
			Print ("  picture " + p.Key + " at " + p.Value);
	}
}
