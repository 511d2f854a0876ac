/*
 * Holds the references to the parts of one hub icon prefab, which MapHub fills and toggles.
 * UpdatePosition keeps a 2D icon over its linked 3D point: it projects that point through the map
 * camera and then back through the UI camera. Icons that fall well off screen are turned off.
 */
using UnityEngine;

public class MapHubContainer : MonoBehaviour
{
	public int					m_index;
	public UIButton				m_icon_button;
	public GameObject			m_icon_button_object;
	public UILabel				m_icon_label;
	public UISprite				m_map_point;
	public UISprite				m_map_point_eff;
	public Animation			m_map_point_animation;
	public GameObject			m_badge_base;
	public UILabel				m_badge_text;
	public GameObject			m_map_treasure;
	public Animation			m_map_treasure_animation;
	public UIButton				m_map_tresure_button;
	public GameObject			m_map_treasure_enable;
	public GameObject			m_map_treasure_disable;
	public GameObject			m_map_tresure_arrow;
	public GameObject			m_icon_next;
	public GameObject			m_badge_friend_share;
	public Transform			m_trans_3d;			// 3Dアイコンの座標を持つ
	public Transform			m_trans_2d;			// 2Dアイコンの座標を持つ
	public GameObject			m_feature_icon1;			// アイテム表示1
	public Transform			m_feature_icon1_parent;				// icon_baseをぶら下げる対象
	public UILabel				m_feature_icon1_text;		// 文字部分
	public UISprite				m_feature_icon1_sprite;			// スプライト

	public GameObject			m_feature_icon2;			// アイテム表示2

	public Transform			m_feature_icon2_parent1;				// icon_baseをぶら下げる対象1
	public Transform			m_feature_icon2_parent2;				// icon_baseをぶら下げる対象2
	public UILabel				m_feature_icon2_text;		// 文字部分

	public Transform			m_event_2d_root;

	/// <summary>
	/// Set by MapHub when an icon is hidden on purpose; it stops UpdatePosition from reactivating
	/// the object.
	/// </summary>
	public bool m_invisible = false;

	public void UpdatePosition()
	{
		if ( m_trans_2d != null && !m_invisible )
		{
			Vector3 pos_2d = SingletonBase<MapMain>.Instance.m_map_camera.m_camera.WorldToScreenPoint( m_trans_3d.position );
			// There is a 64-pixel margin. For example, with a screen width of 1080, x = 1150 is
			// past 1144 and the icon is hidden, while x = 1100 keeps it shown.
			if ( pos_2d.x < -64f || pos_2d.y < -64f || pos_2d.x > Screen.width + 64 || pos_2d.y > Screen.height + 64 )
			{
				this.gameObject.SetActive( false );
				return;
			}
			else if ( ! this.gameObject.activeSelf )
			{
				this.gameObject.SetActive( true );
			}
			// The screen point is turned back into a world position for the UI camera, which
			// places the icon over the 3D point.
			m_trans_2d.position = UIManager.MainCamera.ScreenToWorldPoint( pos_2d );
		}
	}
}
