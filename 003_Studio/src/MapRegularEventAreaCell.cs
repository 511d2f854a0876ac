/*
 * Holds the UI parts of one regular event area cell and picks its background sprite; SetBG accepts
 * indexes 0 to 2.
 */
using UnityEngine;

public class MapRegularEventAreaCell : MonoBehaviour
{
	// 定常海域イベント名	
	public UILabel m_title;

	// 新着バッジ
	public GameObject m_badge;

	// 定常海域イベントダミー
	public UISprite m_area_bg;

	// チュートリアルに依存する定常海域イベント開放ボタン
	public UIButtonLock_Tutorial m_tutorial_lock;

	public void SetBG(int index)
	{
		string[] list = { "event_bg_01", "event_bg_02", "event_bg_03" };
		m_area_bg.spriteName = list[ index ];
	}
}
