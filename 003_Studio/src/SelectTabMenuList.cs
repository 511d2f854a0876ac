using UnityEngine;

/// <summary>
/// タブ選択ウィンドウのリストアイテムの部分用データ
/// </summary>
public class SelectTabMenuListItem {
	public TabItemData ItemData;

	public SelectTabItemPart icon;
}

public class TabItemData {
	public int				id;
	public long				personal_id;
	public string			texture_path;
	public string			name;
	public int				unit_type;
	public int				job_level;
	public int				level;
	public int				crew_num;
	public int				crew_capacity;
	public int				rarity;
	public bool				is_info_button;
	public bool				is_leader;
	public bool				is_awoken;
	public string			none_text;
	public string			text_02;
	public bool				non_building_frame;
	//TravelPoints挿入文章
	public bool				is_travel_point;
	public string			rental_text;

	/// <summary>
	/// Fields default to -1 or empty, and each entry setter hides its part for these values, so
	/// unset fields show nothing.
	/// </summary>
	public TabItemData () {
		personal_id = -1;
		texture_path = string.Empty;
		name = string.Empty;
		unit_type = -1;
		job_level = -1;
		level = -1;
		crew_num = -1;
		crew_capacity = -1;
		rarity = -1;
		is_info_button = false;
		is_leader = false;
		is_awoken = false;
		id = -1;
		none_text = string.Empty;
		text_02 = string.Empty;
		non_building_frame = false;
		is_travel_point = false;
		rental_text = string.Empty;
	}

	/// <summary>
	/// An entry counts as rented exactly when it has rental text; null and empty both mean not
	/// rented.
	/// </summary>
	public bool IsRental() {
		return !string.IsNullOrEmpty (rental_text);
	}
}
