/*
 * Plain data holder describing where an icon sits within text.
 */
using UnityEngine;

/// <summary>
/// アイコン配置情報
/// </summary>
public class IconPlace
{
	public UIIcon icon;
	public int start_idx;
	public float space_center;
	public string replacer;
	public string replace_str;
}
