using System.Collections;
using UnityEngine;

/// <summary>
/// A texture shown from a path that is loaded a frame later, so that a list of cells does not wait
/// for every picture at once. A newer path asked for before the load ends wins.
/// </summary>
public class AsyncTexture : MonoBehaviour
{
	[SerializeField]
	protected UITexture m_texture;

	private string m_path;

	public bool IsDone { get; private set; }

	public void SetTexture(string path)
	{
		m_path = path;
		IsDone = false;
		if (m_texture == null)
		{
			m_texture = GetComponent<UITexture>();
		}
		if (!gameObject.activeInHierarchy)
		{
			Apply(path);
			return;
		}
		StartCoroutine(Load(path));
	}

	IEnumerator Load(string path)
	{
		yield return null;
		if (path == m_path)
		{
			Apply(path);
		}
	}

	void Apply(string path)
	{
		if (m_texture != null)
		{
			m_texture.mainTexture = ResourceLoader.Load(path) as Texture;
		}
		IsDone = true;
	}
}
