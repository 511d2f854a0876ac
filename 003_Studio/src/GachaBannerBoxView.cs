using System;
using UnityEngine;

/// <summary>
/// The box part of a box gacha banner: the box's own message over the banner.
/// </summary>
public class GachaBannerBoxView : MonoBehaviour
{
	[SerializeField]
	private UILabel m_message;

	/// <summary>
	/// The box view that the banner carries; null when there is no banner or it has none.
	/// </summary>
	public static GachaBannerBoxView Create(GachaBanner banner)
	{
		if (banner == null)
		{
			return null;
		}
		return banner.GetComponentInChildren<GachaBannerBoxView>();
	}

	public void Set(SvGachaBanner banner)
	{
		this.m_message.text = banner.message;
	}
}
