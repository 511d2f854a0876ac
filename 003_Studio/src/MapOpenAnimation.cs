using UnityEngine;

/// <summary>
/// The animation of a new sea area opening (next_area_open): it names the area that opens and the
/// how-many-th it is.
/// </summary>
public class MapOpenAnimation : MonoBehaviour
{
	public UILabel m_area_name;
	public UILabel m_area_number;

	public void SetAreaName( string title, int step )
	{
		if ( m_area_name != null )
		{
			m_area_name.text = title;
		}
		if ( m_area_number != null )
		{
			m_area_number.text = step.ToString();
		}
	}
}
