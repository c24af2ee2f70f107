// Stand-in for the Unity engine: camera, light, audio, animation and other components; values are stored so runs can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; }

		public Camera () { fieldOfView = 60f; }

		// the enabled camera on an active object tagged "MainCamera"
		public static Camera main {
			get {
				foreach (GameObject go in Engine.AllObjects ())
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera c = go.GetComponent<Camera> ();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2f); } }

		// perspective camera at its transform: x right, y up in pixels, z depth along its view
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float z = Math.Abs (l.z) < 1e-6f ? 1e-6f : l.z;
			return new Vector3 (Screen.width / 2f + l.x / z * Focal, Screen.height / 2f + l.y / z * Focal, l.z);
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 d = new Vector3 ((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1f);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; }
		public Texture cookie { get; set; }

		public Light () { color = Color.white; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		float m_Volume = 1f;

		public float volume {
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01 (value); }
		}
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Engine.Log ("sound: play " + (clip != null ? clip.name : "(no clip)"));
		}

		public void Stop ()
		{
			if (isPlaying)
				Engine.Log ("sound: stop " + (clip != null ? clip.name : "(no clip)"));
			isPlaying = false;
		}
	}

	public class AnimationState
	{
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState> ();

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!m_States.TryGetValue (name, out s)) {
					s = new AnimationState ();
					// An unknown name gives a new state of length 1 in this stub, unlike Unity,
					// which gives null.
					s.length = 1f;
					m_States[name] = s;
				}
				return s;
			}
		}

		public bool Play (string animation)
		{
			// Always true and plays nothing, unlike Unity, which returns false when the clip is
			// missing.
			return true;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float> ();
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool> ();

		public static int StringToHash (string name)
		{
			// stable hash of the name
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name)
					h = (h ^ c) * 16777619;
				return h;
			}
		}

		public void SetFloat (string name, float value) { m_Floats[name] = value; }
		public void SetBool (string name, bool value) { m_Bools[name] = value; }
		public bool GetBool (string name) { bool value; return m_Bools.TryGetValue (name, out value) && value; }

		// root motion, plainly: the body walks forward at a constant pace for "Speed" (5 m/s at 1), unless its
		// rigidbody is kinematic (held where the scripts put it)
		internal void Walk ()
		{
			float speed;
			Rigidbody body = GetComponent<Rigidbody> ();
			if (enabled && m_Floats.TryGetValue ("Speed", out speed) && speed > 0f && (body == null || !body.isKinematic))
				Physics.Move (gameObject, transform.rotation * Vector3.forward * (speed * 5f * Time.deltaTime));
		}
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool loop { get; set; }

		public ParticleSystem () { loop = true; }
	}

	public class Shader : Object
	{
		// the console stand-in runs no shaders
		public bool isSupported { get; set; }
	}

	public class Material : Object
	{
		/// <summary>
		/// The shader is ignored, unlike Unity, where the material uses it.
		/// </summary>
		public Material (Shader shader) { }
	}
}
