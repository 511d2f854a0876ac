/*
 * Holds the widgets of one special event area entry. SetBG loads its background from the EventBg
 * folder, appending .png to the given name.
 */
using UnityEngine;

public class MapSpecialEventAreaCell : MonoBehaviour
{
	public UILabel m_title;
	public UILabel m_time_limit;
	public AsyncTexture m_texture;
	public GameObject m_badge;

	//==================================================================================================
	public void SetBG(string filename)
	{
		m_texture.SetTexture(string.Concat("Assets/Download/Textures/EventBg/", filename, ".png"));
	}
}
