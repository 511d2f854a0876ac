using UnityEngine;

/// <summary>
/// The route points of the battle field, read when the battle loads: the deck grids of the ships
/// that units find their way over.
/// </summary>
public class PathFindManager : MonoBehaviour
{
	public bool m_loaded;

	public void Load()
	{
		m_loaded = true;
	}
}
