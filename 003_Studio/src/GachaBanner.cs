using System;
using UnityEngine;

/// <summary>
/// The banner over a gacha tab, made from the pack's banner data. The banner prefabs (slide, hero
/// pickup, single, narrow) show different parts of it, so each part is optional.
/// </summary>
public class GachaBanner : MonoBehaviour
{
	[SerializeField]
	private WWWTexture m_img_top;

	[SerializeField]
	private WWWTexture m_img_bg;

	[SerializeField]
	private UILabel m_message;

	[SerializeField]
	private UILabel m_pickup;

	public void Init(SvGachaBanner banner, SvGachaLineup[] pickup_list)
	{
		this.Refresh(banner, pickup_list);
	}

	/// <summary>
	/// Shows the banner images and message, and the names of the picked-up heroes one a line.
	/// </summary>
	public void Refresh(SvGachaBanner banner, SvGachaLineup[] pickup_list)
	{
		this.LoadImage(this.m_img_top, banner.img_top);
		this.LoadImage(this.m_img_bg, banner.img_bg);
		if (this.m_message != null)
		{
			this.m_message.text = banner.message;
		}
		if (this.m_pickup != null)
		{
			string text = string.Empty;
			foreach (SvGachaLineup lineup in pickup_list)
			{
				if (lineup.hero_data != null)
				{
					text += (text.Length == 0 ? string.Empty : "\n") + HeroUtil.GetName(lineup.hero_data.hero_id);
				}
			}
			this.m_pickup.text = text;
		}
	}

	private void LoadImage(WWWTexture texture, string file_name)
	{
		if (texture != null && !string.IsNullOrEmpty(file_name))
		{
			// Gacha banner images ship with the app: an empty url loads them from the resources.
			texture.SetUrl(string.Empty);
			texture.StartDownLoad(file_name);
		}
	}
}
