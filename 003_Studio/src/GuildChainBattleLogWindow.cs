/*
 * Full-screen window listing guild chain battle logs under one of two sort orders. Responses are
 * cached per sort type, so OnSortChange asks the server only for a type not yet loaded and
 * otherwise rebuilds from the cache. UIDynamicContent drives the list: its scroll-in and
 * scroll-out callbacks set up or dispose cells and keep m_cell_caches holding the visible cells by
 * index, which UpdateCellAnchor chains in index order. CreateAndOpen wires the delegates, runs
 * Load to reset the caches and build the sort popup, then opens the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildChainBattleLogWindow : FullWindowBase 
{
	[SerializeField] private PopupList m_sort_button;
	[SerializeField] private UIDynamicContent m_dynamic_content;
	[SerializeField] private UICustomLabel m_label_no_log_msg;
	[SerializeField] private UIPanel m_sort_button_panel;
	
	private ConnectBase m_Connector = new ConnectBase();
	private Dictionary<int, GameGuildChainGetBattleLogResponse> m_resp_caches;
	private Dictionary<int, GuildChainBattleLogCell> m_cell_caches;
	private int m_select_sort_type;
	private int m_cell_panel_depth;

	public int OpenCellIndex { get; set; }
	public int CellPanelDepth{ get{ return m_cell_panel_depth; } }						// Sortリストの表示順を管理するPanelのdepthからContainerPanelのdepthを計算し個々のCell用Panelに設定する
	/// <summary>
	/// Reads the cached response for the current sort type; the Dictionary indexer throws when that
	/// type has not been fetched, so it is read only after a response is cached.
	/// </summary>
	private SvGuildChainBattleLog[] BattleLogs{ get{ return m_resp_caches[ m_select_sort_type ].logs_attack; } }	//バトルログを返す
	
	/*-----------------------------------------------------------------------------
	 * static method
	 * ----------------------------------------------------------------------------*/
	public static GuildChainBattleLogWindow CreateAndOpen( int sort_type = 0 )
	{
		GuildChainBattleLogWindow window = (GuildChainBattleLogWindow)FullWindowBase.CreateContentAndFullWindow( "Assets/Resources/Prefabs/Interfaces/Guild/guild_chain_battle_log_window.prefab", PANEL_TYPE.UI_DIALOG );
		window.SetDelegate();
		window.Load( sort_type );
		window.Open();
		return window;
	}
	
	public void Load( int sort_type )
	{
		m_select_sort_type = sort_type;
		// Index 0 makes the first cell open itself when it is set up.
		OpenCellIndex = 0;
		m_resp_caches = new Dictionary<int, GameGuildChainGetBattleLogResponse>();
		m_cell_caches = new Dictionary<int, GuildChainBattleLogCell>();
		// For example, a sort panel at depth 20 gives cell panels depth 19.
		m_cell_panel_depth = m_sort_button_panel.depth - 1;
		
		m_sort_button.CreateSortList( OnSortChange, GetSortNameList(), m_select_sort_type );
	}

	/*=============================================================================
	 * public method
	 * ============================================================================*/
	protected override void OnOpen()
	{
		base.OnOpen();
		SetActiveFullWindow( true );
	}
	
	protected override void OnClose()
	{
		base.OnClose();
	}
	
	/*=============================================================================
	 * private method
	 * ============================================================================*/
	private void OnDestroy()
	{
		if ( m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
	}
	
	// バトルログを取得する
	private void GetGuildChainBattleLog()
	{
		m_Connector.Request( GameGuildChainGetBattleLogRequest.Create( m_select_sort_type ), ( bool success, ServerWebResponse response ) =>
		{
			// ウィンドウが既に破棄されている場合は止める
			if ( this == null )
			{
				return;
			}				
			
			if ( success )
			{
				GameGuildChainGetBattleLogResponse _response = response as GameGuildChainGetBattleLogResponse;
				// The response is cached before the list is built, because BattleLogs reads it
				// from the cache.
				m_resp_caches.Add( m_select_sort_type, _response );	
				CreateBattleLogList();
			}
		},  false, true, ( ServerWebResponse _response ) =>
		{
	        // Only GUILD_CHAIN_PERMISSION_DENIED is handled here, with a dialog that closes the
	        // window; other codes return false and are left to the caller.
	        int code = _response.res_code;
	        switch (code)
	        {
		        case ResCode.GUILD_CHAIN_PERMISSION_DENIED: // メンテナンスエラー
					OpenErrorDialog( _response.exception.Message );
					return true;
	        }	
	        return false;
		});
	}
	
	// 上のリストを生成する
	private void CreateBattleLogList()
	{
		HideNoLogMsg();
		m_cell_caches.Clear();
		// Resetting to zero items with no callbacks first empties the content before it is set up
		// with the new count.
		m_dynamic_content.Initialize( 0, null, null, 0 );

		int count = this.BattleLogs.Length;
		if ( count > 0 )
		{
			// From here ScrollInEvent and ScrollOutEvent fill and trim m_cell_caches as cells
			// enter and leave view.
			m_dynamic_content.Initialize( count, ScrollInEvent, ScrollOutEvent, 0 );
		}
		else
		{
			SetNoLogMsg();	// バトルログが取得できなかった場合
		}
	}

	private void ScrollInEvent( int index, Transform go )
	{
		GuildChainBattleLogCell li = go.GetComponent<GuildChainBattleLogCell>();		
		// Setup reopens the cell when its index is OpenCellIndex; the cell is then cached and the
		// anchors are rebuilt.
		li.Setup( this, index, this.BattleLogs[ index ] );
		
		// キャッシュ登録
		m_cell_caches.Add( index, li );
		
		UpdateCellAnchor();
	}
	
	private void ScrollOutEvent( int index, Transform go )
	{
		GuildChainBattleLogCell li = go.GetComponent<GuildChainBattleLogCell>();
		// Disposing frees the cell's ship and hero icons before it leaves the cache.
		li.Dispose();
		
		// キャッシュ削除
		m_cell_caches.Remove( index );
		
		UpdateCellAnchor();
	}
	
	private void UpdateCellAnchor()
	{
		Transform currentAnchor = null;
		// Walks the cached cells in ascending index and anchors each to the previous cell's
		// m_next_anchor: with cells 4, 5 and 6 cached, cell 4 gets null, 5 gets 4's anchor and 6
		// gets 5's.
		foreach ( KeyValuePair<int, GuildChainBattleLogCell> cell in m_cell_caches.OrderBy( ( KeyValuePair<int, GuildChainBattleLogCell> cell ) => { return cell.Key; } ) )
		{
			cell.Value.SetAnchor( currentAnchor );
			currentAnchor = cell.Value.m_next_anchor;					
		}
	}
	
	public void CloseCell()
	{
		// Closes every cached cell when one is open; each Close resets OpenCellIndex to -1, so a
		// second call does nothing.
		if ( OpenCellIndex >= 0 )
		{
			foreach ( GuildChainBattleLogCell cell in m_cell_caches.Values )
			{
				cell.Close();
			}
		}
	}

	/*=============================================================================
	 * SortListUI LED
	 * ============================================================================*/	
	private string[] GetSortNameList()
	{
		string[] list = { Localization.Get( "GUILD_CHAIN_BATTLE_LOG_SORT_TIME" ), Localization.Get( "GUILD_CHAIN_BATTLE_LOG_SORT_POINT" ) };
		return list;
	}

	/*=============================================================================
	 * ダイアログ表示系
	 * ============================================================================*/	
	private void HideNoLogMsg()
	{
		m_label_no_log_msg.gameObject.SetActive( false );
	}
	
	private void SetNoLogMsg()
	{
		m_label_no_log_msg.gameObject.SetActive( true );	
		m_label_no_log_msg.SetTagText( Localization.Get("GUILD_CHAIN_BATTLE_LOG_NOT_EXIST") );
	}

	private void OpenErrorDialog( string context )
	{
		UIDialogData dialog_data = new UIDialogData( string.Empty, context, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", string.Empty );
		DialogMessage.Open( dialog_data, null, ( WindowResponse.Reply reply ) =>
		{
			OnClose();
		}, true, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true);	
	}

	/*=============================================================================
	 * Event
	 * ============================================================================*/	
	private void OnSortChange( int sort_type )
	{
		m_select_sort_type = sort_type;
		//保存を確認して、なければ取得する
		if ( m_resp_caches.ContainsKey( m_select_sort_type ) )
		{
			CreateBattleLogList();
		}
		else
		{
			GetGuildChainBattleLog();
		}
	}
}
