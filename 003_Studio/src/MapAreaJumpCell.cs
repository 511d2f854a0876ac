/*
 * A map area list cell whose only logic picks a background sprite for an area id.
 */
using UnityEngine;

public class MapAreaJumpCell : MonoBehaviour {
    public UILabel m_title;
    public UICustomLabel m_product_gold;
    public UICustomLabel m_product_food;
    public UISprite m_complete_icon;
    public GameObject m_badge;
	public UISprite m_area_bg;

	/// <summary>
	/// Ids 1 to 7, 10 and 11, and the same ids plus 1000000, map to one sprite each, so both 3 and
	/// 1000003 show area_bg_03. Ids 8 and 9 have no entry.
	/// </summary>
	readonly System.Collections.Generic.Dictionary<int, string> sprite_name = new System.Collections.Generic.Dictionary<int, string>()
	{
		{1,  		"area_bg_01"},
		{2,  		"area_bg_02"},
		{3,  		"area_bg_03"},
		{4,  		"area_bg_04"},
		{5,  		"area_bg_05"},
		{6,  		"area_bg_06"},
		{7,  		"area_bg_07"},
		{10, 		"area_bg_08"},
		{11, 		"area_bg_09"},
		{1000001, 	"area_bg_01"},
		{1000002, 	"area_bg_02"},
		{1000003, 	"area_bg_03"},
		{1000004, 	"area_bg_04"},
		{1000005, 	"area_bg_05"},
		{1000006, 	"area_bg_06"},
		{1000007, 	"area_bg_07"},
		{1000010, 	"area_bg_08"},
		{1000011, 	"area_bg_09"}
	};

	/// <summary>
	/// An id missing from the table leaves the current sprite unchanged.
	/// </summary>
	public void SetBG(int area_id)
	{
		if(sprite_name.ContainsKey(area_id))
		{
			m_area_bg.spriteName = sprite_name[area_id];
		}
	}
}
