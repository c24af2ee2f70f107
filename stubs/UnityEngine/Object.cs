// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags
	{
		/// <summary>
		/// Only HideAndDontSave is defined here, with the same value as in Unity, whose enum also
		/// has None, HideInHierarchy and the other flags that this value combines.
		/// </summary>
		HideAndDontSave = 61
	}

	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name {
			get { return GetName (); }
			set { SetName (value); }
		}
		internal virtual string GetName () { return m_Name; }
		internal virtual void SetName (string value) { m_Name = value; }

		public HideFlags hideFlags { get; set; }

		internal static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.m_Destroyed; }

		public static implicit operator bool (Object exists) { return !IsNull (exists); }

		public static bool operator == (Object x, Object y)
		{
			bool xNull = IsNull (x), yNull = IsNull (y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals (x, y);
		}
		public static bool operator != (Object x, Object y) { return !(x == y); }
		public override bool Equals (object other) { return this == (other as Object); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }

		public static Object Instantiate (Object original) { return Engine.Instantiate (original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate (original);
			Transform t = o is GameObject ? ((GameObject)o).transform : (o is Component ? ((Component)o).transform : null);
			if (t != null) {
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}

		public static void Destroy (Object obj) { Engine.Destroy (obj, false); }
		public static void DestroyImmediate (Object obj) { Engine.Destroy (obj, true); }

		// the first active loaded object of the type
		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.AllObjects ()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType (go))
					return go;
				Component c = go.GetComponent (type);
				if (c != null)
					return c;
			}
			return null;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			// Here a child's whole root hierarchy is kept; Unity applies DontDestroyOnLoad only to
			// root objects or components on them and just warns for a child.
			if (go != null)
				go.transform.root.gameObject.m_Kept = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float m_Seconds;

		public WaitForSeconds (float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal Coroutine m_WaitFor;
		internal float m_ResumeTime;
		internal int m_LastFrame;
		internal bool m_Done;
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		/// <summary>
		/// Only one required type is stored here; Unity's attribute also has constructors taking
		/// two or three types and fields for them.
		/// </summary>
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		internal override string GetName () { return m_GameObject != null ? m_GameObject.name : base.GetName (); }
		internal override void SetName (string value)
		{
			if (m_GameObject != null)
				m_GameObject.name = value;
			else
				base.SetName (value);
		}

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public string tag {
			// The tag has only a getter here, unlike Unity, where Component.tag can also be set.
			get { return m_GameObject.tag; }
		}

		public T GetComponent<T> () where T : Component { return m_GameObject.GetComponent<T> (); }
		public Component GetComponent (string type) { return m_GameObject.GetComponent (type); }
		public T[] GetComponentsInChildren<T> () where T : Component { return m_GameObject.GetComponentsInChildren<T> (); }

		// Unity 4 shortcuts
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				Engine.EnabledChanged (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component> ();
		internal bool m_Active = true;
		internal bool m_Kept;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public int layer { get; set; }

		public GameObject (string name)
		{
			this.name = name;
			m_Transform = new Transform ();
			m_Transform.m_GameObject = this;
			m_Components.Add (m_Transform);
			Engine.Register (this);
		}

		internal void SetTransform (Transform t) { m_Transform = t; }

		public Transform transform { get { return m_Transform; } }

		public string tag {
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy {
			get {
				if (m_Destroyed || !m_Active)
					return false;
				Transform p = m_Transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value) { Engine.SetActive (this, value); }

		/// <summary>
		/// The Component constraint here rejects interface types, which Unity's unconstrained
		/// GetComponent&lt;T&gt; accepts.
		/// </summary>
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType (c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public Component GetComponent (string type)
		{
			foreach (Component c in m_Components)
				if (c.GetType ().Name == type && !c.m_Destroyed)
					return c;
			return null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, found, includeInactive);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found, bool includeInactive) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components)
				if (c is T && !c.m_Destroyed)
					found.Add ((T)c);
			foreach (Transform child in go.transform.m_Children)
				Collect (child.gameObject, found, includeInactive);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type componentType) { return Engine.AddComponent (this, componentType); }

		public Component AddComponent (string className)
		{
			Type t = Engine.FindType (className);
			if (t == null) {
				Debug.Log ("AddComponent: no component type named " + className);
				return null;
			}
			return AddComponent (t);
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.Trim ('/').Split ('/');
				foreach (GameObject root in Engine.AllObjects ()) {
					if (root.transform.parent != null || root.name != parts[0] || !root.activeInHierarchy)
						continue;
					Transform t = root.transform.Find (string.Join ("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.AllObjects ())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in Engine.AllObjects ())
				if (go.m_Tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		// Unity 4 shortcuts
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Light light { get { return GetComponent<Light> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform> ();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal void InitCopy ()
		{
			m_Children = new List<Transform> ();
			m_Parent = null;
		}

		public Vector3 localPosition {
			// localPosition can only be set here; Unity also lets it be read.
			set { m_LocalPosition = value; }
		}

		public Vector3 localScale {
			// localScale can only be read here; Unity also lets it be set.
			get { return m_LocalScale; }
		}

		public Vector3 position {
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale (m_Parent.lossyScale, m_LocalPosition); }
			set {
				if (m_Parent == null) {
					m_LocalPosition = value;
				} else {
					Vector3 l = Quaternion.Inverse (m_Parent.rotation) * (value - m_Parent.position);
					Vector3 s = m_Parent.lossyScale;
					m_LocalPosition = new Vector3 (s.x != 0 ? l.x / s.x : 0, s.y != 0 ? l.y / s.y : 0, s.z != 0 ? l.z / s.z : 0);
				}
			}
		}

		public Quaternion rotation {
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse (m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale (m_Parent.lossyScale, m_LocalScale); }
		}

		public Transform parent {
			get { return m_Parent; }
			set { SetParent (value); }
		}

		public void SetParent (Transform p)
		{
			// Only world position and rotation are kept across the reparenting; Unity's SetParent
			// also adjusts localScale so the world scale stays, and it has an overload that keeps
			// the local values instead.
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (m_Parent != null)
				m_Parent.m_Children.Remove (this);
			m_Parent = p;
			if (p != null)
				p.m_Children.Add (this);
			position = pos;
			rotation = rot;
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.m_Parent != null)
					t = t.m_Parent;
				return t;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild (int index) { return m_Children[index]; }

		// finds inactive children too, as Unity does; a path "a/b" goes down level by level
		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				Transform next = null;
				foreach (Transform c in t.m_Children)
					if (c.name == part && !c.m_Destroyed) {
						next = c;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation (d);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			m_LocalRotation = m_LocalRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
	}
}
