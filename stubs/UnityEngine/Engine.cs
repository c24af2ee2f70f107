// Stand-in for the Unity engine: the player loop (objects, lifecycle, coroutines, scene loads, frames).
// Not part of Unity's API; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.02f;

		// where the engine's output lines go (Debug.Log, exceptions, sounds, scene loads)
		public static Action<string> Output = Console.WriteLine;
		// builds the named scene; returns false when there is no such scene
		public static Func<string, bool> SceneBuilder;

		static List<GameObject> s_Objects = new List<GameObject> ();
		static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour> ();
		static List<Coroutine> s_Coroutines = new List<Coroutine> ();
		static List<Object> s_ToDestroy = new List<Object> ();
		static List<MonoBehaviour> s_ToAwake = new List<MonoBehaviour> ();
		static int s_Building;
		static string s_PendingLevel;
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo> ();

		public static int frameCount { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static bool stopped { get; private set; }

		public static void Log (string line)
		{
			if (Output != null)
				Output (line);
		}

		// Clears every piece of engine state, for a fresh run.
		public static void Reset ()
		{
			s_Objects.Clear ();
			s_Behaviours.Clear ();
			s_Coroutines.Clear ();
			s_ToDestroy.Clear ();
			s_ToAwake.Clear ();
			s_Building = 0;
			s_PendingLevel = null;
			frameCount = 0;
			loadedLevelName = "";
			stopped = false;
			Time.Reset ();
			Input.Reset ();
			GUI.Reset ();
			Event.Reset ();
			Physics.Reset ();
			SystemInfo.supportsImageEffects = false;
			Random.rng = new System.Random (0);
		}

		// Ends the run: the host stops feeding frames.
		public static void Stop () { stopped = true; }

		// The player quits: the running scripts get OnApplicationQuit.
		public static void Quit () { Each ("OnApplicationQuit", false); }

		// Objects made between BeginScene and EndScene get Awake at EndScene, after their fields are set,
		// as when Unity loads a scene.
		public static void BeginScene () { s_Building++; }

		public static void EndScene ()
		{
			if (--s_Building > 0)
				return;
			List<MonoBehaviour> list = new List<MonoBehaviour> (s_ToAwake);
			s_ToAwake.Clear ();
			foreach (MonoBehaviour mb in list)
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					AwakeAndEnable (mb);
		}

		public static string LoadingLevel { get { return s_PendingLevel; } }

		internal static void RequestLoad (string name)
		{
			if (s_PendingLevel == null)
				s_PendingLevel = name;
		}

		// Loads a scene now: destroys what is not kept, builds the named scene.
		public static void LoadScene (string name)
		{
			s_PendingLevel = null;
			foreach (GameObject go in new List<GameObject> (s_Objects))
				if (!go.transform.root.gameObject.m_Kept && !go.m_Destroyed)
					DestroyNow (go);
			foreach (Coroutine c in s_Coroutines)
				if (IsNull (c.m_Owner))
					c.m_Done = true;
			loadedLevelName = name;
			List<string> kept = new List<string> ();
			foreach (GameObject go in s_Objects)
				if (go.transform.parent == null)
					kept.Add (go.name);
			Log ("scene: " + name + (kept.Count > 0 ? " (kept from before: " + string.Join (", ", kept) + ")" : ""));
			GUI.Reset ();
			BeginScene ();
			bool built = false;
			try {
				built = SceneBuilder != null && SceneBuilder (name);
			} catch (Exception e) {
				LogException (e, "building scene " + name);
			}
			EndScene ();
			if (!built)
				Stop ();
		}

		internal static bool IsNull (Object o) { return Object.IsNull (o); }

		internal static void Register (GameObject go) { s_Objects.Add (go); }

		public static List<GameObject> AllObjects () { return new List<GameObject> (s_Objects); }

		internal static Type FindType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type[] types;
				try {
					types = a.GetTypes ();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof (Component).IsAssignableFrom (t))
						return t;
			}
			return null;
		}

		internal static Component AddComponent (GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent (rc.m_Type0) == null)
					AddComponent (go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c.m_GameObject = go;
			go.m_Components.Add (c);
			Attached (c);
			return c;
		}

		// a component has joined its object: Awake now (or at the end of the scene being built)
		static void Attached (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			s_Behaviours.Add (mb);
			if (s_Building > 0)
				s_ToAwake.Add (mb);
			else if (mb.gameObject.activeInHierarchy)
				AwakeAndEnable (mb);
		}

		static void AwakeAndEnable (MonoBehaviour mb)
		{
			if (mb.m_Awoken)
				return;
			mb.m_Awoken = true;
			Call (mb, "Awake");
			if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				Call (mb, "OnEnable");
		}

		internal static void EnabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.m_Awoken || mb.m_GameObject == null || !mb.gameObject.activeInHierarchy)
				return;
			Call (mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void SetActive (GameObject go, bool value)
		{
			if (go.m_Active == value)
				return;
			bool parentActive = go.transform.parent == null || go.transform.parent.gameObject.activeInHierarchy;
			go.m_Active = value;
			if (!parentActive)
				return;
			foreach (GameObject o in Hierarchy (go)) {
				if (!IsActiveBelow (o, go))
					continue;
				foreach (Component c in new List<Component> (o.m_Components)) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed)
						continue;
					if (value) {
						if (!mb.m_Awoken) {
							if (s_Building == 0)
								AwakeAndEnable (mb);
						} else if (mb.enabled)
							Call (mb, "OnEnable");
					} else {
						if (mb.m_Awoken && mb.enabled)
							Call (mb, "OnDisable");
						foreach (Coroutine co in s_Coroutines)
							if (co.m_Owner == mb)
								co.m_Done = true;
					}
				}
			}
		}

		// o's own flag and those between it and top are set (top's own flag was just changed)
		static bool IsActiveBelow (GameObject o, GameObject top)
		{
			for (GameObject g = o; g != top; g = g.transform.parent.gameObject)
				if (!g.m_Active)
					return false;
			return true;
		}

		static List<GameObject> Hierarchy (GameObject go)
		{
			List<GameObject> list = new List<GameObject> ();
			list.Add (go);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform t in list[i].transform.m_Children)
					list.Add (t.gameObject);
			return list;
		}

		internal static void Destroy (Object obj, bool now)
		{
			if (IsNull (obj))
				return;
			if (now)
				DestroyNow (obj);
			else if (!s_ToDestroy.Contains (obj))
				s_ToDestroy.Add (obj);
		}

		static void DestroyNow (Object obj)
		{
			if (IsNull (obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				List<GameObject> all = Hierarchy (go);
				foreach (GameObject o in all)
					foreach (Component c in o.m_Components) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.m_Awoken && mb.enabled && o.activeInHierarchy)
							Call (mb, "OnDisable");
					}
				// Scripts get OnDisable on destroy, both here and for a single component below,
				// but never OnDestroy. In Unity, each awoken script on a destroyed object or
				// component also gets OnDestroy.
				foreach (GameObject o in all) {
					foreach (Component c in o.m_Components)
						c.m_Destroyed = true;
					o.m_Destroyed = true;
					s_Objects.Remove (o);
				}
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.m_Children.Remove (go.transform);
				s_Behaviours.RemoveAll (b => b.m_Destroyed);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is Transform) {
					DestroyNow (comp.gameObject);
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					Call (mb, "OnDisable");
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove (comp);
				s_Behaviours.Remove (mb);
				return;
			}
			obj.m_Destroyed = true;
		}

		internal static Object Instantiate (Object original)
		{
			if (IsNull (original))
				throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) {
				Object copy = original.ShallowCopy ();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<MonoBehaviour> made = new List<MonoBehaviour> ();
			GameObject clone = CloneTree (source, map, made);
			clone.name = source.name + "(Clone)";
			clone.transform.SetParent (null);
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			// references inside the copied hierarchy point at the copies, as in Unity
			foreach (Object o in map.Values) {
				if (!(o is MonoBehaviour))
					continue;
				// Only fields whose value is a single Object are redirected to the copies. Unity
				// also redirects references held in serialized arrays and lists.
				for (Type t = o.GetType (); t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue (o) as Object;
						Object mapped;
						if (v != null && map.TryGetValue (v, out mapped))
							f.SetValue (o, mapped);
					}
			}
			foreach (MonoBehaviour mb in made)
				Attached (mb);
			return go != null ? (Object)clone : map[comp];
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject clone = new GameObject (source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.m_Active = source.m_Active;
			map[source] = clone;
			clone.m_Components.Clear ();
			foreach (Component c in source.m_Components) {
				Component copy = (Component)c.ShallowCopy ();
				copy.m_GameObject = clone;
				copy.m_Destroyed = false;
				if (copy is Transform) {
					((Transform)copy).InitCopy ();
					clone.SetTransform ((Transform)copy);
				}
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) {
					mb.m_Awoken = false;
					mb.m_Started = false;
					made.Add (mb);
				}
				clone.m_Components.Add (copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.m_Children) {
				GameObject cc = CloneTree (child.gameObject, map, made);
				cc.transform.m_Parent = clone.transform;
				clone.transform.m_Children.Add (cc.transform);
			}
			return clone;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException ("routine is null");
			if (owner.m_GameObject != null && !owner.gameObject.activeInHierarchy) {
				Log ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine ();
			c.m_Owner = owner;
			c.m_Routine = routine;
			s_Coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c)
		{
			c.m_LastFrame = frameCount;
			bool more;
			try {
				more = c.m_Routine.MoveNext ();
			} catch (Exception e) {
				LogException (e, c.m_Owner != null ? c.m_Owner.GetType ().Name + " coroutine" : "coroutine");
				c.m_Done = true;
				return;
			}
			if (!more) {
				c.m_Done = true;
				return;
			}
			object y = c.m_Routine.Current;
			if (y is WaitForSeconds)
				c.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
			else if (y is Coroutine)
				c.m_WaitFor = (Coroutine)y;
			else if (y is IEnumerator)
				c.m_WaitFor = StartCoroutine (c.m_Owner, (IEnumerator)y);
		}

		static void RunCoroutines ()
		{
			for (int i = 0; i < s_Coroutines.Count; i++) {
				Coroutine c = s_Coroutines[i];
				if (c.m_Done || c.m_LastFrame == frameCount)
					continue;
				if (c.m_Owner != null && (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy)) {
					c.m_Done = true;
					continue;
				}
				if (c.m_WaitFor != null && !c.m_WaitFor.m_Done)
					continue;
				if (Time.time + 0.0001f < c.m_ResumeTime)
					continue;
				c.m_WaitFor = null;
				c.m_ResumeTime = 0f;
				Step (c);
			}
			s_Coroutines.RemoveAll (c => c.m_Done);
		}

		// ---- calling scripts ----

		static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_Methods.TryGetValue (key, out m))
				return m;
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) {
						m = mi;
						break;
					}
				if (m != null)
					break;
			}
			s_Methods[key] = m;
			return m;
		}

		internal static bool HasMethod (MonoBehaviour mb, string name) { return FindMethod (mb.GetType (), name) != null; }

		// Calls a script message; an exception is printed and ends only this call.
		public static void Call (MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod (mb.GetType (), name);
			if (m == null)
				return;
			object[] a = m.GetParameters ().Length == 0 ? null : args;
			try {
				object r = m.Invoke (mb, a);
				if (r is IEnumerator)
					StartCoroutine (mb, (IEnumerator)r);
			} catch (TargetInvocationException e) {
				LogException (e.InnerException, mb.GetType ().Name + "." + name);
			} catch (Exception e) {
				LogException (e, mb.GetType ().Name + "." + name);
			}
		}

		// Sends a message to every script on the object (e.g. OnTriggerEnter).
		public static void SendMessage (GameObject go, string name, params object[] args)
		{
			// If no script on the object has the method, nothing happens here. Unity's default
			// SendMessage logs an error when a message has no receiver.
			if (IsNull (go))
				return;
			foreach (Component c in new List<Component> (go.m_Components)) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
					Call (mb, name, args);
			}
		}

		public static void LogException (Exception e, string where)
		{
			string at = "";
			if (e.StackTrace != null) {
				string first = e.StackTrace.Split ('\n')[0].Trim ();
				int cut = first.IndexOf (" in ");
				at = " (" + (cut > 0 ? first.Substring (0, cut) : first) + ")";
			}
			Log ("exception in " + where + ": " + e.GetType ().Name + ": " + e.Message + at);
		}

		// ---- the frame ----

		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (MonoBehaviour mb in s_Behaviours)
				if (!mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.gameObject.activeInHierarchy)
					list.Add (mb);
			return list;
		}

		// Start for every enabled script that has not started, before any of them gets the message
		static void Each (string message, bool startFirst)
		{
			if (startFirst)
				foreach (MonoBehaviour mb in Live ())
					if (!mb.m_Started && !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy) {
						mb.m_Started = true;
						Call (mb, "Start");
					}
			foreach (MonoBehaviour mb in Live ())
				if (mb.m_Started && !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
					Call (mb, message);
		}

		// One frame: pending scene load, FixedUpdate, Update, coroutines, walking, OnGUI passes, end of frame.
		public static void Frame ()
		{
			if (s_PendingLevel != null)
				LoadScene (s_PendingLevel);
			if (stopped)
				return;
			frameCount++;
			Time.BeginFrame (frameCount);
			Input.BeginFrame ();
			// FixedUpdate runs exactly once per frame here, just before Update. Unity runs it
			// zero, one or several times per frame, depending on how much time has passed.
			Each ("FixedUpdate", true);
			MouseDownOnObjects ();
			Each ("Update", true);
			RunCoroutines ();
			foreach (GameObject go in s_Objects.ToArray ()) {
				Animator animator = go.activeInHierarchy ? go.GetComponent<Animator> () : null;
				if (animator != null)
					animator.Walk ();
			}
			Each ("LateUpdate", false);
			RunGUI ();
			foreach (Object o in new List<Object> (s_ToDestroy))
				DestroyNow (o);
			s_ToDestroy.Clear ();
			Input.EndFrame ();
		}

		/// <summary>
		/// Only a left-button press on a collider under the main camera is sent, as OnMouseDown.
		/// Unity also sends OnMouseUp, OnMouseDrag, OnMouseEnter, OnMouseOver and OnMouseExit,
		/// which this stub never sends.
		/// </summary>
		static void MouseDownOnObjects ()
		{
			if (!Input.GetMouseButtonDown (0))
				return;
			Camera cam = Camera.main;
			if (cam == null)
				return;
			RaycastHit hit;
			if (Physics.Raycast (cam.ScreenPointToRay (Input.mousePosition), out hit, float.PositiveInfinity, ~(1 << 2)))
				SendMessage (hit.collider.gameObject, "OnMouseDown");
		}

		static void RunGUI ()
		{
			List<MonoBehaviour> gui = new List<MonoBehaviour> ();
			foreach (MonoBehaviour mb in Live ())
				if (mb.m_Started && HasMethod (mb, "OnGUI"))
					gui.Add (mb);
			// OnGUI gets only a Layout pass, one MouseDown pass per recorded click and a Repaint
			// pass. Unity also delivers mouse-up, drag and key events, each with its own Layout
			// pass before it.
			List<Event> events = new List<Event> ();
			events.Add (new Event (EventType.Layout, Input.mousePosition));
			foreach (Vector3 click in Input.s_Clicks)
				events.Add (new Event (EventType.MouseDown, click));
			events.Add (new Event (EventType.Repaint, Input.mousePosition));
			foreach (Event e in events) {
				Event.s_Current = e;
				GUI.BeginPass (e.type == EventType.Repaint);
				foreach (MonoBehaviour mb in gui) {
					if (mb.m_Destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy)
						continue;
					GUI.BeginCall ();
					Call (mb, "OnGUI");
				}
				GUI.EndPass ();
			}
			Event.s_Current = new Event (EventType.Layout, Input.mousePosition);
		}

		// texts drawn by the last repaint pass, GUIText components included
		public static List<string> ScreenTexts ()
		{
			List<string> texts = new List<string> (GUI.s_Drawn);
			foreach (GameObject go in s_Objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components) {
						GUIText gt = c as GUIText;
						if (gt != null && gt.enabled && !string.IsNullOrEmpty (gt.text))
							texts.Add (gt.text);
					}
			return texts;
		}

		// buttons drawn by the last repaint pass: label and visible screen rect (GUI coordinates, y down)
		public static List<KeyValuePair<string, Rect>> ScreenButtons () { return new List<KeyValuePair<string, Rect>> (GUI.s_Buttons); }

		// named textures drawn by the last repaint pass: name and screen rect (GUI coordinates, y down)
		public static List<KeyValuePair<string, Rect>> ScreenPictures () { return new List<KeyValuePair<string, Rect>> (GUI.s_Pictures); }
	}

	public static class Time
	{
		static float s_Time;

		public static float time { get { return s_Time; } }
		/// <summary>
		/// Always 0.02, unlike Unity, where deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FixedStep; } }

		internal static void Reset () { s_Time = 0f; }
		/// <summary>
		/// Time advances by exactly 0.02 per frame, so frame 50 reads 1.0. Unity's time follows the
		/// real clock.
		/// </summary>
		internal static void BeginFrame (int frame) { s_Time = frame * Engine.FixedStep; }
	}

	public static class Application
	{
		public static bool isLoadingLevel { get { return Engine.LoadingLevel != null; } }

		// deferred to the start of the next frame, as in Unity
		public static void LoadLevel (string name) { Engine.RequestLoad (name); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1680 by 800, unlike Unity, which reports the actual size of the game window.
		/// </summary>
		public static int width { get { return 1680; } }
		public static int height { get { return 800; } }
	}

	public static class SystemInfo
	{
		// the console stand-in draws no image effects
		public static bool supportsImageEffects { get; set; }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log (message == null ? "Null" : message.ToString ()); }
		/// <summary>
		/// Draws nothing in this stub. Unity draws the line in the Scene view for the given
		/// duration.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset (string text) { m_Text = text; }

		public string text { get { return m_Text; } }
		public override string ToString () { return m_Text; }
	}

	public static class Resources
	{
		// Resources/<path>.xml or .txt beside the program
		public static Object Load (string path)
		{
			// Only text files are found, and they come back as TextAsset. Unity's Resources.Load
			// returns any asset type packed into the build, textures and prefabs included.
			foreach (string ext in new string[] { ".xml", ".txt" }) {
				string file = System.IO.Path.Combine (AppContext.BaseDirectory, "Resources", path + ext);
				if (System.IO.File.Exists (file)) {
					TextAsset t = new TextAsset (System.IO.File.ReadAllText (file));
					t.name = System.IO.Path.GetFileName (path);
					return t;
				}
			}
			return null;
		}
	}
}
