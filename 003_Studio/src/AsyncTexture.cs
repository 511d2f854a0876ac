using System.Collections;
using UnityEngine;

/// <summary>
/// A texture of the screen that is loaded after the screen shows (a hero, a ship, an event's
/// picture): SetTexture names the file, and the texture is put on the UITexture a frame later,
/// unless another file was asked for meanwhile.
/// </summary>
public class AsyncTexture : MonoBehaviour
{
	public UITexture m_texture;

	string m_path = null;

	public void SetTexture( string path )
	{
		m_path = path;
		if ( m_texture == null )
		{
			m_texture = GetComponent<UITexture>();
		}
		if ( gameObject.activeInHierarchy )
		{
			StartCoroutine( Load( path ) );
		}
		else
		{
			Apply( path );
		}
	}

	IEnumerator Load( string path )
	{
		yield return null;
		if ( path == m_path )
		{
			Apply( path );
		}
	}

	void Apply( string path )
	{
		if ( m_texture != null )
		{
			m_texture.mainTexture = ResourceLoader.Load( path ) as Texture2D;
		}
	}
}
