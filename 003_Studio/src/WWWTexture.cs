using UnityEngine;

/// <summary>
/// Loads a png banner texture into a UITexture, from resources when the base URL is empty and by
/// WWW download otherwise. StartDownLoad begins the load and installs WaitForLoad. Update runs that
/// step each frame until it finishes, sets IsDone and disables the component.
/// </summary>
public class WWWTexture : MonoBehaviour
{
	[SerializeField]
	protected UITexture m_texture;

	private bool is_done;

	private Procedure m_proc = new Procedure();

	private Texture2D m_texture2d;

	private WWW m_www;

	private string m_url = "http://203.0.113.23/contents/banner/";

	public bool IsDone
	{
		get
		{
			return is_done;
		}
	}

	public Texture2D Texture
	{
		get
		{
			return m_texture2d;
		}
	}

	public string FileName { get; private set; }

	private void OnDestroy()
	{
		if (m_url != string.Empty && m_texture2d != null)
		{
			Object.Destroy(m_texture2d);
		}
	}

	public void SetUrl(string url)
	{
		m_url = url;
	}

	public void ResetTexture()
	{
		m_texture.mainTexture = null;
		Object.DestroyObject(m_texture2d);
	}

	public void StartDownLoad(string file_name)
	{
		base.enabled = true;
		is_done = false;
		// Appends .png when missing, so FileName always ends with it.
		if (!file_name.EndsWith(".png"))
		{
			file_name += ".png";
		}
		FileName = file_name;
		if (m_url == string.Empty)
		{
			// Only names starting with "gacha" get the banner folder prefix for the resource path.
			string text = ((!file_name.StartsWith("gacha")) ? file_name : ("Assets/Resources/Caldeza/WarPirates/Textures/GachaBanner/" + file_name));
			m_texture2d = (Texture2D)ResourceLoader.Load(text);
			if (m_texture2d != null)
			{
				m_texture.mainTexture = m_texture2d;
			}
			else
			{
				Debug.LogWarning(" No resources.Please confirm : " + text);
			}
		}
		else
		{
			m_www = new WWW(m_url + file_name);
		}
		m_proc.Func = WaitForLoad;
	}

	private void WaitForLoad()
	{
		if (m_url == string.Empty)
		{
			is_done = true;
		}
		else
		{
			// On a download error WaitForLoad still clears its step and disables the component,
			// but IsDone stays false and the texture is unchanged.
			if (!m_www.isDone)
			{
				return;
			}
			if (m_www.error == null)
			{
				m_texture2d = m_www.textureNonReadable;
				m_www.Dispose();
				if (m_texture != null)
				{
					m_texture.mainTexture = m_texture2d;
				}
				is_done = true;
			}
		}
		m_proc.Func = null;
		base.enabled = false;
	}

	private void Update()
	{
		m_proc.Execute();
	}
}
