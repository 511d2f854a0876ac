//============================================================
//ｒ英雄一覧画面。
//============================================================

using UnityEngine;

/// <summary>
/// 異動管理
/// 
/// </summary>
public class HeroListWindowNew : FullWindowBase
{
	[SerializeField]
	private HeroList m_hero_list;

	private HeroInfoContent m_hero_info;

	public System.Action m_hero_selected_callback;

	private Procedure m_hero_proc = new Procedure();

	public HeroList UseHeroList {
		get { return m_hero_list; }
	}
	public HeroInfoContent HeroInfo { get { return m_hero_info; } }

	protected override void OnFullWindowCloseButton(GameObject go) {
		// Closing is ignored while the model preview is fading.
		if (m_hero_info.Param.IsPreviewFading) return;

		base.OnFullWindowCloseButton(go);
	}

	protected override void OnClose() {
		// お気に入りを変更していたならば送信する
		m_hero_info.FavoriteHerorequest(null);
		base.OnClose();
	}

	protected override void OnClosed() {
		m_hero_info.Param.DestroyModelPreview();
		base.OnClosed();
	}

	protected override void Update() {
		base.Update();

		// The procedure is advanced once per frame after the base update.
		m_hero_proc.Execute();
	}

	public static  HeroListWindowNew Create() {
		var win = (HeroListWindowNew)CreateContentAndFullWindow("Assets/Resources/Prefabs/Interfaces/Sim/hero_list_part.prefab", PANEL_TYPE.UI_DIALOG);
		return win;
	}

	public void OpenWindow() {
		SetDelegate();
		SetActiveFullWindow(true);
		Open();

		// Content creation and depth setup happen only on the first open, while list setup and the
		// content's delegates are refreshed on every open.
		if (m_hero_info == null) {
			m_hero_info = HeroInfoContent.Create(transform);
			SetDepth(gameObject, m_full_window.m_bg);
		}

		m_hero_list.Setup(OnHeroIconClicked);
		m_hero_info.SetArrowButton(m_hero_list, OnArrowButton);
		m_hero_info.mLockButtonDelegate = OnLockButton;
		m_hero_info.mSellCompleteDelegate = OnSellComp;

		// GetFirstHero returns null when no icon is bound; nothing is selected then.
		var hero = m_hero_list.GetFirstHero();
		if (hero != null) {
			m_hero_list.SelectOpt.OnIconClicked(hero);
			//load HeroinfoContent
			m_hero_info.Setup(hero.UserData.user_hero_id, true, false, false, CrewSlotClosed);
		}

		// The selection callback fires even when no hero was selected.
		if (m_hero_selected_callback != null) {
			m_hero_selected_callback();
		}
	}

	// ヒーローが選択された瞬間ライン 同時に選択
	private void OnHeroIconClicked(HeroIcon icon) {
		// Clicks during the preview fade are dropped so the content is not reloaded mid-fade.
		if (m_hero_info.Param.IsPreviewFading) return;

		m_hero_list.SelectOpt.OnIconClicked(icon);
		//load HeroinfoContent
		m_hero_info.Setup(icon.UserData.user_hero_id, true, false, false, CrewSlotClosed);

		if (m_hero_selected_callback != null) {
			m_hero_selected_callback();
		}
	}

	/// <summary>
	/// Called back from the content with a user hero id. The matching entry is selected in the
	/// list, then the content is reset for that hero with false as its second argument.
	/// </summary>
	private void CrewSlotClosed(long id) {
		foreach (var hero in m_hero_list.ListingIcons) {
			if (hero.UserData.user_hero_id == id) {
				m_hero_list.SelectOpt.OnIconClicked(hero);
				break;
			}
		}
		m_hero_info.Reset(id, false);
	}

	// ヒーローが選択された瞬間ライン 同時に選択
	private void OnArrowButton(HeroList.HeroListIcon icon) {
		m_hero_list.SelectOpt.OnIconClicked(icon);
	}

	private void OnLockButton(long user_hero_id) {
		foreach (var hero in m_hero_list.ListingIcons) {
			// Only a visible entry's lock marker is updated, and it shows when the user data has
			// is_locked equal to 1.
			if (hero.UserData.user_hero_id == user_hero_id && hero.icon != null) {
				hero.icon.m_lock.gameObject.SetActive(UserDataManager.Heroes[user_hero_id].is_locked == 1);
			}
						
		}
	}

	private void OnSellComp() {
		// After a sale the list is rebuilt from user data, and the first visible hero is selected
		// and loaded into the content.
		m_hero_list.Reset();
		var hero = m_hero_list.GetFirstHero();
		m_hero_list.SelectOpt.OnIconClicked(hero);		//hero select
		//load HeroinfoContent
		m_hero_info.Reset(hero.UserData.user_hero_id, true);
	}
}
