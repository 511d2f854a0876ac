/*
 * Runs the battle menu window that lets the player choose PVP or grand arena. Open builds it, sets
 * the title, starts the league menu request, stores the optional close callback, opens it and
 * publishes it as Instance. The request's response updates the user's league data and fills both
 * LeagueTopCell panels, wires the two buttons and writes the cost texts. From then on Update
 * redraws each cost text only when the user's cost or cap differs from the last values shown.
 * Close aborts any pending request and runs the callback before closing.
 */
using System;
using System.Runtime.CompilerServices;

using UnityEngine;

/// <summary>
/// PVPメニュー選択ウィンドウ
/// </summary>
public class PvPBattleSelectWindow : WindowContentBase
{
	/// <summary>
	/// PVPボタン
	/// </summary>
	[SerializeField]
	protected UIEventListener m_button_pvp;

	/// <summary>
	/// グランドアリーナボタン
	/// </summary>
	[SerializeField]
	protected UIEventListener m_button_ga;

	/// <summary>
	/// PVPコスト
	/// </summary>
	[SerializeField]
	protected UICustomLabel m_cost_pvp;

	/// <summary>
	/// グランドアリーナ挑戦回数
	/// </summary>
	[SerializeField]
	protected UICustomLabel m_cost_ga;
	
	/// <summary>
	/// PVP背景
	/// </summary>
	[SerializeField]
	protected UISprite m_bg_pvp;

	/// <summary>
	/// グランドアリーナ背景
	/// </summary>
	[SerializeField]
	protected UISprite m_bg_ga;

	/// <summary>
	/// PVPメニュー
	/// </summary>
	[SerializeField]
	protected PvPMenu m_pvp_menu;

	/// <summary>
	/// グランドアリーナメニュー
	/// </summary>
	[SerializeField]
	protected GAMenu m_ga_menu;

	/// <summary>
	/// PVPリーグ情報
	/// </summary>
	[SerializeField]
	protected LeagueTopCell m_cell_pvp;

	/// <summary>
	/// グランドアリーナ情報
	/// </summary>
	[SerializeField]
	protected LeagueTopCell m_cell_ga;

	/// <summary>
	/// 現在のインスタンス
	/// </summary>
	public static PvPBattleSelectWindow Instance;

	/// <summary>
	/// PVP前回のコスト値
	/// </summary>
	private int m_prev_pvp_cost;

	/// <summary>
	/// PVP前回の最大コスト値 
	/// </summary>
	private int m_prev_pvp_cost_max;
	
	/// <summary>
	/// グランドアリーナ前回のコスト値 
	/// </summary>
	private int m_prev_ga_cost;
	
	/// <summary>
	/// グランドアリーナ前回の最大コスト値
	/// </summary>
	private int m_prev_ga_cost_max;

	//***************************EventDelegate********************************
	/// <summary>
	/// ウィンドウ閉じたの処理のイベント
	/// </summary>
	private System.Action m_window_response;
	

	//***********************************************************************
	/// <summary>
	/// 汎用コネクター 
	/// </summary>
	private ConnectBase m_Connector = new ConnectBase();

	/// <summary>
	/// ウィンドウのレスポンス
	/// </summary>
	public event Action eventWindowResponce
	{
		// The add and remove accessors lock on the instance, so subscriptions from different
		// threads do not interleave.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add { m_window_response += value; }
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove { m_window_response -= value; }
	}
	
	/// <summary>
	/// PvPボタンのゲームオブジェクト
	/// </summary>
	public GameObject PvPButton
	{
		get { return m_button_pvp.gameObject; }
	}

	/// <summary>
	/// グランドアリーナボタンのゲームオブジェクト
	/// </summary>
	public GameObject GAButton
	{
		get { return m_button_ga.gameObject; }
	}

	/// <summary>
	/// PvP背景スプライト
	/// </summary>
	public UISprite PvPBg
	{
		get { return m_bg_pvp; }
	}

	/// <summary>
	/// グランドアリーナ背景スプライト
	/// </summary>
	public UISprite GABg
	{
		get { return m_bg_ga; }
	}

	/// <summary>
	/// PvPメニューコンポーネント
	/// </summary>
	public PvPMenu PvPMenu
	{
		get
		{
			return m_pvp_menu;
		}
	}

	/// <summary>
	/// グランドアリーナメニューコンポーネント
	/// </summary>
	public GAMenu GAMenu
	{
		get
		{
			return m_ga_menu;
		}
	}
		
	#region Base Methods
	/// <summary>
	/// 初回フレーム
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// 開いた時
	/// </summary>
	protected override void OnOpend()
	{
		base.OnOpend();
	}

	/// <summary>
	/// 閉じた時 
	/// </summary>
	protected override void OnClosed()
	{
		base.OnClosed();
		// Closing always destroys the window, which also drops the stored callback.
		DestroyWindow();
	}

	public override void DestroyWindow()
	{
		base.DestroyWindow();
		m_window_response = null;
	}

	/// <summary>
	/// 作成
	/// </summary>
	public static PvPBattleSelectWindow Open(Action closed)
	{
        // The league menu request is sent before Open, so it is in flight while the window
        // appears.
        var window = WindowBase.Create<PvPBattleSelectWindow>("Assets/Resources/Prefabs/Interfaces/Common/battle_menu_select_window.prefab");

		// タイトルの設定 
		window.SetTitle();

		// 情報を取得
		window.GetLeagueMenu();

		if (closed != null)
		{
			// Plain assignment, so a non-null callback replaces any handlers already subscribed
			// through eventWindowResponce.
			window.m_window_response = closed;
		}

		window.Open();
		// Instance is set after Open and is not cleared anywhere in this class.
		Instance = window;

        return window;
    }

	/// <summary>
	/// 閉じる
	/// </summary>
	public override void Close()
	{
		// Aborting first keeps a late response from running SetupInfo while the window is closing.
		if (m_Connector.IsConnecting)
		{
			m_Connector.Abort();
		}


		if (m_window_response != null)
		{
			m_window_response();
		}
		this.m_window.Close();
	}

	#endregion

	#region RequestAPI
	/// <summary>
	/// リーグの情報を取得
	/// </summary>
	private void GetLeagueMenu()
	{
		m_Connector.Request(GameGetLeagueMenuRequest.Create(), (success, response) =>
		{
			// The window may be destroyed before the response arrives; Unity's == on destroyed
			// objects makes this true, so the callback does nothing.
			if (this == null)
			{
				return;
			}

			// On failure the cells keep their blank Awake state and the buttons are never wired.
			if (!success)
			{
				return;
			}

			// 通信成功
			var res = (GameGetLeagueMenuResponse)response;
			// A missing pvp or ga block gives null league data, which SetUserLeagueData receives
			// as is.
			var u_pvp = res.pvp == null ? null : res.pvp.league;
			var u_ga = res.ga == null ? null : res.ga.league;

			UserDataManager.SetUserLeagueData(u_pvp, u_ga);

			// ユーザーの情報も更新 
			if (SingletonBase<UIPlayerParameter>.Instance)
			{
				SingletonBase<UIPlayerParameter>.Instance.SetLeagueLabel();
			}

			// The cells get the response's menus, which may be null; LeagueTopCell.Set returns
			// early on null.
			SetupInfo(res.pvp, res.ga);
		});
	}

	/// <summary>
	/// タイトルの設定 
	/// </summary>
	private void SetTitle()
	{
		m_window.TitleText = Localization.Get("PVP_SELECT_TITLE");
	}

	/// <summary>
	/// 情報を画面表記へ反映
	/// </summary>
	private void SetupInfo(SvLeagueMenu pvp, SvLeagueMenu ga)
	{
		// Each panel shows a different point balance: deco points for PVP and peridot points for
		// the grand arena.
		m_cell_pvp.Set(pvp, UserDataManager.Param.deco_point);
		m_cell_ga.Set(ga, UserDataManager.Param.peridot_point);

		// ボタンのタップ時の処理
		m_button_pvp.onClick = OnClickPvPButton;
		m_button_ga.onClick = OnClickGrandAreanaButton;

        // 前回値を設定
        m_cost_pvp.SetTagText("<icon=font_pvp_icon_24>" + UserDataManager.Param.pvp_cost + "/" + UserDataManager.Param.pvp_cost_max);
        // A grand arena cap of 0 hides its cost text completely.
        if(UserDataManager.Param.ga_cost_max == 0)
            m_cost_ga.SetTagText(string.Empty);
        else
        	m_cost_ga.SetTagText("<icon=font_item_battle_ticket_icon_24>" + UserDataManager.Param.ga_cost + "/" + UserDataManager.Param.ga_cost_max);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		// コスト監視するよ
		this.UpdatePvPCost();
		// Both checks run every frame, but text is rewritten only when a value changes.
		this.UpdateGaCost();
	}

    /// <summary>
    /// PVPコストのテキスト整形
    /// </summary>
    void UpdatePvPCost()
    {
        // The prev fields start at 0, so a first cost of 3/5 differs and is written, then 3/5 is
        // stored. Later frames skip until either number changes. A 0/0 cost never triggers here
        // and relies on SetupInfo.
        if (m_cost_pvp)
        {
            // 前回値とコストが変わっているか判定
            if (UserDataManager.Param.pvp_cost != m_prev_pvp_cost || UserDataManager.Param.pvp_cost_max != m_prev_pvp_cost_max)
            {
                m_cost_pvp.SetTagText("<icon=font_pvp_icon_24>" + UserDataManager.Param.pvp_cost + "/" + UserDataManager.Param.pvp_cost_max);
                m_prev_pvp_cost = UserDataManager.Param.pvp_cost;
                m_prev_pvp_cost_max = UserDataManager.Param.pvp_cost_max;
            }
        }
    }

    /// <summary>
    /// グランドアリーナのテキストトキストを整形
    /// </summary>
    void UpdateGaCost()
    {
        // With a cap of 0 the check returns before comparing, so the text SetupInfo emptied stays
        // empty and the prev values are not updated.
        if(UserDataManager.Param.ga_cost_max == 0)
        	return;
        
        if (m_cost_ga)
        {
            // 前回値とコストが変わっているか判定
            if (UserDataManager.Param.ga_cost != m_prev_ga_cost || UserDataManager.Param.ga_cost_max != m_prev_ga_cost_max)
            {
                m_cost_ga.SetTagText("<icon=font_item_battle_ticket_icon_24>" + UserDataManager.Param.ga_cost + "/" + UserDataManager.Param.ga_cost_max);
                m_prev_ga_cost = UserDataManager.Param.ga_cost;
                m_prev_ga_cost_max = UserDataManager.Param.ga_cost_max;
            }
        }
	}
    #endregion

	#region Callback
	/// <summary>
	/// PVPボタンを押した時の処理
	/// </summary>
	private void OnClickPvPButton(GameObject go)
	{
		// 出撃選択が出ている場合はreturn
		if (SortieSelectWindow.Instance != null)
		{
			return;
		}

		BtlStart.GetPvPOpponent(false);
	}

	/// <summary>
	/// グランドアリーナボタンをクリックした時の処理 
	/// </summary>
	private void OnClickGrandAreanaButton(GameObject go)
	{
		// This guard keeps a second grand arena settings window from opening.
		if (GrandAreanaSettingWindow.Instance != null)
		{
			return;
		}
		
		GrandAreanaSettingWindow.Open(false, -1L, null);
	}
	#endregion
}
