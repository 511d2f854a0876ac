/*
 * Walks the player through changing the leader. The constructor circles the leader button and
 * points an arrow under the leader texture. Tapping it opens the selection tab with touch locked;
 * WaitHeroTabTween waits for the tab's tween, and WaitTapLeaderIcon then circles the first list
 * item once. Tapping that item sends it as the new leader and sets m_done.
 */
using UnityEngine;

public class TutorialGameSummary_ChangeLeader : TutorialGameSummaryBase
{
	private UIPlayerParameter ui_parameter = null;
	private GameObject tapObj = null;
	private SelectTabMenu tab = null;
	
	public TutorialGameSummary_ChangeLeader()
	{

		ui_parameter = SingletonBase<UIPlayerParameter>.Instance;
		tapObj = ui_parameter.GetLeaderSetButton.GetLeaderButton.gameObject;
		m_focus = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		m_focus.SetTarget( tapObj, 180, 180, Vector3.zero, (GameObject obj) =>
				{
					TapLeaderButton();
				} );
				
		// アイコン部分ぜんぶは、↓へのえんぎょがだめだったので、文字へのやじるしにしてあげましょ
		m_arrow.SetTarget( ui_parameter.GetLeaderTex.GetComponent<UIWidget>(), UIAnchor.Side.Bottom, Vector3.zero );
	}
	
	private void TapLeaderButton()
	{
		UIManager.LockTouch();
		ui_parameter.GetLeaderSetButton.OnLeader( tapObj );
		tab = SelectTabMenu.s_select_tab_menu;
		// Touch stays locked until the tab's tween stops, so nothing else can be tapped during the
		// animation.
		m_proc.Func = WaitHeroTabTween;
	}
	private void WaitHeroTabTween()
	{
		if( tab.IsTweenPlaying )
			return;

		DestroyFocusArrow();

		UIManager.UnlockTouch();
		m_proc.Func = WaitTapLeaderIcon;
	}
	
	private void WaitTapLeaderIcon()
	{
		// それじゃあ でかしたください
		GameObject tapObj = tab.m_list.m_items[0].icon.gameObject;
		BoxCollider box = tapObj.GetComponentInChildren<BoxCollider>();
		
		// ちょっと小さいかも。BGのほうが少し小さくて締まりがいいのでそっちをやぢるしで指定しておく
		var bg = tab.m_list.m_items [0].icon.BG;
		
		m_focus = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
		// The circle is 2.5 times the item collider, so an 80x80 box gives 200x200; items[0] must
		// exist.
		m_focus.SetTarget( tapObj, (int)(box.size.x * 2.5f), (int)(box.size.y * 2.5f), Vector3.zero, obj =>
			{
				TapHeroIcon();
			});

		// ちょっとうえのほうがいいよね
		m_arrow.SetTarget( bg, UIAnchor.Side.Top, Vector3.zero );
		
		m_proc.Func = null;		// おわり
	}
	
	private void TapHeroIcon()
	{
		DestroyFocusArrow();
		ui_parameter.GetLeaderSetButton.SendSetLeader ( tab.m_list.m_items [0].ItemData.personal_id );
		tab.CloseAndDestroy();
		m_done = true;
	}
}
