using UnityEngine;

/// <summary>
/// The build-progress gauge shown over a landmark: it fills as the remaining build time runs out.
/// </summary>
public class SimGauge : MonoBehaviour
{
	public UIProgressBar	m_bar;

	/// <summary>
	/// max is the whole build time and now the time still left, both in the same unit.
	/// </summary>
	public void SetTime( float max, float now )
	{
		if ( m_bar == null )
		{
			m_bar = GetComponentInChildren<UIProgressBar>();
		}
		if ( m_bar != null )
		{
			m_bar.value = ( max > 0f ) ? Mathf.Clamp01( ( max - now ) / max ) : 1f;
		}
	}
}
