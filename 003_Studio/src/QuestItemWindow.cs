/*
 * Shows a dialog that lists a quest's drops. Open creates the window from its prefab, fills it
 * through SetupInfo, stores the close callback and opens it. SetupInfo picks the panel clip region
 * by cp and shows the three-star panel only when cp is above zero. It adds one QuestItemCell per
 * fixed entry first, then one per drop, with SetupCell filtering out some poster items. Close runs
 * the callback before closing, and OnClosed destroys the window, which also drops the callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエストダイアログ（MAP画面でクエストを長押しした時に出るPopup）。
/// </summary>
public class QuestItemWindow : WindowContentBase
{
	[SerializeField] protected Transform m_list_root = null;
	[SerializeField] protected UIScrollView m_scroll_view = null;
	[SerializeField] protected UICustomLabel m_label_3StarCp = null;
	[SerializeField] UnityEngine.GameObject m_3StarReward = null;

	/// <summary>閉じた時のコールバック</summary>
	private System.Action m_window_response = null;

	/// <summary>
	/// ３スター報酬の有無に応じたパネルのクリップ領域。
	/// </summary>
	[SerializeField] private Vector4[] m_Panel_Offect = new Vector4[]
	{
		new Vector4(0f, -28f, 900f, 420f),
		new Vector4(0f, -28f, 900f, 420f),
	};

	/// <summary>
	/// 初期化。
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// オープンした。
	/// </summary>
	protected override void OnOpend()
	{
		base.OnOpend();
	}

	/// <summary>
	/// クローズしたので、自動削除。
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		// Destroyed on close, so each Open builds a fresh window.
		this.DestroyWindow();
	}

	/// <summary>
	/// ウィンドウの終了。
	/// </summary>
	public override void DestroyWindow()
	{
		base.DestroyWindow();
		m_window_response = null;
	}

	/// <summary>
	/// 開く。
	/// </summary>
	public static QuestItemWindow Open(List<SvItemData> items, List<SvFixedItemData> fixed_items, System.Action closed, int cp =0)
	{
		QuestItemWindow dlg = WindowBase.Create<QuestItemWindow>(
			"Assets/Resources/Prefabs/Interfaces/Map/quest_item_window.prefab",
			PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center);
		dlg.SetupInfo(cp, items, fixed_items);
		// Assignment replaces any earlier value; more handlers can be added later through
		// eventWindowResponce.
		if (null != closed)
			dlg.m_window_response = closed;
		dlg.Open();
		return dlg;
	}

	/// <summary>
	/// クローズイベント。
	/// </summary>
	public override void Close()
	{
		// The callback runs before the window starts closing.
		if(null != m_window_response)
			m_window_response();

		// クローズ。
		m_window.Close();
	}

	/// <summary>
	/// 閉じる時のイベント。
	/// </summary>
	public event System.Action eventWindowResponce
	{
		// Synchronized makes add and remove lock on this instance.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add { this.m_window_response += value; }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove { this.m_window_response -= value; }
	}

	/// <summary>
	/// アイテムセルを生成する。
	/// </summary>
	private void SetupCell(GameObject prefab, UIGrid grid, SvItemData item, bool fixed_item)
	{
		//依頼アイテム情報が取得できない場合は表示しない
		if (item.category == (int)GlobalDefine.ItemCategory.POSTER)
		{
			// POSTER items are listed only when the CHAPTER_7_4 quest record exists and is
			// cleared.
			int questID = (int)GlobalDefine.QuestData.CHAPTER_7_4;
			if (UserDataManager.Quests.ContainsKey(questID))
			{
				if (UserDataManager.Quests[questID].is_cleared == 0)
				{
					return;
				}
			}
			else
			{
				return;
			}
		}
		//魔鏡獲得状況情報が取得できない場合は表示しない
		if (item.category == (int)GlobalDefine.ItemCategory.FACEOFF_POSTER)
		{
			SvItemData itemData = UserDataManager.GetItemData(item.category, item.id);
			SvHeroData heroData = CharaHero.GetSvHeroData(item.id);
			
			var personalData = BaseDataManager.GetHeroPersonalData(heroData.personal_id);
			// FACEOFF_POSTER items are dropped once the player holds enough for a story character,
			// the same test QuestCell uses to gray its hero reward icons.
			var _isHaveNum = (itemData != null && itemData.total_num >= heroData.wanted_poster && personalData.m_personal_data.is_story_chara == 1);

			if(_isHaveNum)
			{
				return;
			}
		}

		// ルートの下に、生成
		GameObject go = SceneManager.Instantiate(prefab) as GameObject;
		QuestItemCell c = go.GetComponent<QuestItemCell>();
		c.SetData(item, fixed_item);
		
		// グリッドの下にくっつける。
		Transform t = go.transform;
		grid.AddChild(t);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	/// <summary>
	/// 表示情報をセットアップする。
	/// </summary>
	public void SetupInfo(int cp, List<SvItemData> items, List<SvFixedItemData> fixed_item)
	{

		// !!!! イベント３スタープラの情報が出ている場合、そのパネルの最大値を別にする !!!
		UIPanel panel = m_scroll_view.GetComponent<UIPanel>();
		// cp at or below zero picks the first clip region and above zero the second. Both defaults
		// are equal, so any difference comes from serialized values.
		panel.baseClipRegion = cp <= 0 ? this.m_Panel_Offect[0] : this.m_Panel_Offect[1];

		NGUITools.SetActive( this.m_3StarReward, cp > 0 );
		// The label is formatted even when the panel is hidden.
		string prize_label = string.Format( Localization.Get("QUEST_ITEM_DETAIL_3STAR"), "<icon=font_gem_icon_32>" , cp );
		m_label_3StarCp.SetTagText( prize_label );

		m_window.TitleText = Localization.Get("QUEST_ITEM_DETAIL_TITLE");
		GameObject icon_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Map/quest_item_cell.prefab") as GameObject;
		UIGrid grid = m_list_root.GetComponent<UIGrid>();
		
		// 戦利品は、ドロップアイテムより先。
		foreach( var fixed_i in fixed_item)
		{
			// Fixed entries come first and are marked when is_fixed is 1; plain drops follow and
			// are never marked.
			this.SetupCell(icon_prefab, grid, fixed_i.reward, fixed_i.is_fixed == 1);
		}

		foreach( var i in items)
		{
			this.SetupCell(icon_prefab, grid, i, false);
		}
		m_scroll_view.ResetPosition();
		grid.repositionNow = true;
	}
}
