using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{	

	#region Private members
	public Shader shader;
	private Material m_Material;
	#endregion

	#region Unity callbacks
	protected virtual void Start()
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	protected Material material
	{
		get
		{
			// The material is created lazily from shader on first use. Because of HideAndDontSave,
			// it is neither shown nor saved and has to be destroyed by hand.
			if (m_Material == null)
			{
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable()
	{
		if (m_Material)
		{
			// The material is freed on disable, and the getter rebuilds it if the effect is
			// enabled again.
			DestroyImmediate(m_Material);
		}
	}
	#endregion
}
