using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {
	/// Provides a shader property that is set in the inspector
	/// and a material instantiated from the shader
	public Shader shader;
	
	Material m_Material;

	protected virtual void Start () {
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		
		// With no shader, or one the card can't run, the effect turns itself off.
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	/// <summary>
	/// Built lazily from shader on first use, and kept out of the scene and saves. OnDisable
	/// destroys it, and the next access builds it again.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable() {
		if (m_Material) {
			DestroyImmediate(m_Material);
		}
	}
}
