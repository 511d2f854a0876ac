/*
 * Cycles a banner through the current campaigns, showing each one in turn as a plain text label or
 * as a tappable button that slides in, waits, then slides out. Start loads the list, drops entries
 * whose is_display is 0, records where the two labels rest, and starts DispNextCampain. That
 * coroutine filters the list and then hands off to DispNormal or DispButton. Each of those
 * advances m_index, restarts DispNextCampain when it finishes, and refetches the list when the
 * index wraps. All of these share m_campaigns and m_index, and the loop ends only when the list is
 * empty and the object is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SMVarBase;
using SMVarBaseEx;

public class CampaignDisplay : MonoBehaviour {

	/// <summary>
	/// Background sprite names; DispNormal picks the second one when is_guild_cmd is 1.
	/// </summary>
	string CAMPAIGN_NORMAL_SPR = "campaign_bg_01";
	string CAMPAIGN_COMMAND_SPR = "guild_campaign_bg_01";

	public UILabel m_name;
	public UILabel m_button_name;
	public UIEventListener m_move_button;
	public UILabel m_move_button_title;
	public UISprite m_bg_sprite;
	public UILabel m_caption;
	
	/// <summary>
	/// Campaigns still to show, shared by every coroutine here; entries are removed in place and
	/// the whole list is refetched when m_index wraps.
	/// </summary>
	private List<SvCampaignData> m_campaigns;
	/// <summary>
	/// Position of the next campaign to show; after each removal it is reset to 0 if it would point
	/// past the end.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Resting local positions recorded in Start; each entry tween starts from the same point with
	/// y mirrored.
	/// </summary>
	private Vector3 m_end_pos;
	private Vector3 m_btn_end_pos;

	void ClearNoDisplayCampaign()
	{
		// Walks backwards so RemoveAt never shifts an entry not yet visited: [A(1), B(0), C(0)]
		// removes C, then B, and leaves [A].
		for ( int i=m_campaigns.Count - 1 ; i >= 0; i-- )
		{
			if ( m_campaigns[ i ].is_display == 0 )
			{
				m_campaigns.RemoveAt( i );	
			}	
		}	
	
	}
	
	void Start()
	{
		// Until the intro tutorial is done, the object is hidden and no display coroutine starts.
		if ( TutorialManager.IsIntroDone )
		{
			m_campaigns = CampaignUtil.GetCurrentCampaigns();
			ClearNoDisplayCampaign();
			// Captured before any tween has moved the label.
			m_end_pos = m_name.gameObject.transform.localPosition;
			// The button label is optional; when it is null, IsButton returns false and every
			// campaign goes through DispNormal.
			if ( m_button_name != null )
			{
				m_btn_end_pos = m_button_name.gameObject.transform.localPosition;
			}
			m_index = 0;
			StartCoroutine( DispNextCampain() );
		}
		else
		{
			gameObject.SetActive( false );
		}
	}

	private IEnumerator DispNextCampain()
	{
		if ( m_campaigns.Count == 0)
		{
			gameObject.SetActive( false );
			yield break;
		}
		// 旅行マップの場合は表示しない
		if ( MapMain.Instance != null )
		{
			int area_id = 0;
			// The filter below runs only when a MapMain instance exists, and only then can
			// campaigns be dropped by area.
			area_id = MapMain.Instance.m_map_func.GetCurrentAreaId();
			// イベント対象外のエリアを削除
			for (int i = m_campaigns.Count - 1; i >= 0; i--)
			{
				if (!CampaignUtil.IsCampaignAreaValid(m_campaigns[i], area_id)
				|| IsTravelCampaignMap(m_campaigns[i]))
				{
					m_campaigns.RemoveAt(i);
					// Keeps m_index inside the shrinking list.
					if (m_index >= m_campaigns.Count)
					{
						m_index = 0;
					}
				}
			}
			if (m_campaigns.Count == 0)
			{
				gameObject.SetActive(false);
				yield break;
			}
		}			
	
		// 期間外のものは飛ばす
		if (!CampaignUtil.IsCampaignValid((CampaignTypeDef)m_campaigns[ m_index ].type))
		{
			// 終了テキスト
			if ( m_campaigns[ m_index ].is_display == 1 )
			{
				// The finish message takes the campaign text and a label chosen by is_guild_cmd.
				SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("COMMON_CAMPAIN_FINISH"), m_campaigns[ m_index ].text, Localization.Get(m_campaigns[ m_index ].is_guild_cmd == 1 ? "COMMON_COMMAND_LABEL" : "COMMON_CAMPAIN_LABEL")));
			}
			// An expired campaign is skipped for only this pass; once none is left the panel is
			// hidden.
			m_campaigns.RemoveAt( m_index );
			if ( m_index >= m_campaigns.Count )
			{
				m_index = 0;
			}
			if ( m_campaigns.Count == 0)
			{
				gameObject.SetActive( false );
				yield break;
			}
		}
		// IsButton also wires the click handler, so it must run before DispButton shows the
		// button.
		if ( IsButton( m_campaigns[m_index ] ) )
		{
			StartCoroutine( DispButton() );
			yield break;
		}
		else
		{
			StartCoroutine( DispNormal() );
		}
	}

	bool IsTravelCampaignMap( SvCampaignData dat )
	{
		if ( MapMain.Instance != null )
		{
			// True only on map series 5 or 10, and only for the two area-open types.
			if ( ( MapMain.Instance.m_map_func.GetMapSeries() == 5 ) || ( MapMain.Instance.m_map_func.GetMapSeries() == 10 ) )
			{
				if ( dat.type == (int)CampaignTypeDef.AREA_TRAVEL_OPEN || dat.type == (int)CampaignTypeDef.AREA_CHEST_EVENT_OPEN )
				{
					return true;
				}
			}	
		}
		return false;
	}

	bool IsButton( SvCampaignData dat )
	{
		if ( m_button_name != null )
		{
			switch ( (CampaignTypeDef)dat.type )
			{
			case CampaignTypeDef.AREA_TRAVEL_OPEN:
			case CampaignTypeDef.GUILD_CHAIN:
			case CampaignTypeDef.AREA_CHEST_EVENT_OPEN:
				// The result of SetButtonEvent decides the display: false sends the campaign to
				// DispNormal.
				return SetButtonEvent( dat );
			}
		}
		return false;
	}
	
	bool SetButtonEvent( SvCampaignData dat )
	{
		// Clears handlers left from an earlier campaign so one click never runs several of them.
		m_move_button.onClick = null;
		if ( dat.type == (int)CampaignTypeDef.AREA_TRAVEL_OPEN )
		{
			if ( CampaignUtil.IsCampaignValid( CampaignTypeDef.AREA_TRAVEL_OPEN ) )
			{
				MapSeries data = DataTableManager.GetData<MapSeries>( dat.param1 );
				// param1 is read as a MapSeries id; the button is enabled only if the first area
				// of that series is in the user's Areas, otherwise the method falls through to
				// false.
				int area_id = data.GetIds()[ 0 ];
			
				if ( UserDataManager.Areas.ContainsKey( area_id ) )
				{
					m_move_button.onClick += ( GameObject go ) => 
					{
						SeManager.PlaySelect();
						SimMain.ChangeSceneFromSim( "travel_map", SceneManager.Type.Object, true, true, true, true, true, true);
					};
					return true;
				}
			}
		}
		else if ( dat.type == (int)CampaignTypeDef.AREA_CHEST_EVENT_OPEN )
		{
			if ( CampaignUtil.IsCampaignValid( CampaignTypeDef.AREA_CHEST_EVENT_OPEN ) )
			{
				MapSeries data = DataTableManager.GetData<MapSeries>( dat.param1 );
				int area_id = data.GetIds()[ 0 ];
				
				if ( UserDataManager.Areas.ContainsKey( area_id ) )
				{
					m_move_button.onClick += ( GameObject go ) => 
					{
						SeManager.PlaySelect();
						SimMain.ChangeSceneFromSim( "chest_map", SceneManager.Type.Object, true, true, true, true, true, true);
					};
					return true;
				}
			}
		}
		else if ( dat.type == (int)CampaignTypeDef.GUILD_CHAIN )
		{
			if ( CampaignUtil.IsCampaignValid( CampaignTypeDef.GUILD_CHAIN ) )
			{
				// param1 is read as a guild chain id; a handler is attached only when the chain's
				// quest is among the user's quests.
				SvGuildChainData chain_data = BaseDataManager.GetGuildChainData( dat.param1 );
				if ( chain_data != null )
				{
					if ( UserDataManager.Quests.ContainsKey( chain_data.quest_id ) )
					{
						m_move_button.onClick += ( GameObject go ) => 
						{
							SeManager.PlaySelect();
							// The quest is looked up at click time; if it is null, the click only
							// plays the sound.
							SvQuestData quest_data = QuestUtil.GetBaseQuestByID( chain_data.quest_id );
							if ( quest_data != null )
							{
								QuestUtil.JumpFriendShareHub(  quest_data.area_id, quest_data.position_id );
							}
						};
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Shows the text label, hides the button widgets, fills background, caption and text, then
	/// animates in, waits, animates out and starts the next pass.
	/// </summary>
	private IEnumerator DispNormal()
	{
		// タブ切り替え
		foreach ( UIWidget w in m_name.transform.GetComponentsInChildren<UIWidget>() )
		{
			w.enabled = true;
		}	
		if ( m_button_name != null )
		{
			foreach ( UIWidget w in m_button_name.transform.GetComponentsInChildren<UIWidget>() )
			{
				w.enabled = false;
			}	
		}
		
		// 背景チェンジ
		m_bg_sprite.spriteName = m_campaigns[m_index].is_guild_cmd == 1 ? CAMPAIGN_COMMAND_SPR : CAMPAIGN_NORMAL_SPR;
		
		// キャプション切り替え
		m_caption.text = Localization.Get(m_campaigns[m_index].is_guild_cmd == 1 ? "COMMON_COMMAND_LABEL" : "COMMON_CAMPAIN_LABEL");
		
		// データ切り替え
		m_name.text = m_campaigns[ m_index ].text;
		// The index advances before the wait, so the wait below reads the following entry; with a
		// single campaign that is index 0, the same one.
		m_index++;
		if ( m_index == m_campaigns.Count )
		{
			// On wrap the list is rebuilt, so campaigns that began or ended since the last fetch
			// are picked up.
			m_campaigns = CampaignUtil.GetCurrentCampaigns();
			ClearNoDisplayCampaign();
			m_index = 0;
		}
		
		// 登場
		TweenPosition tp = TweenPosition.Begin( m_name.gameObject, 0.26f, m_end_pos );
		tp.worldSpace = false;
		Vector3 start = m_end_pos;
		// Mirrors y for the entry start: a resting y of 40 starts at -40.
		start.y = -start.y;
		tp.value = start;
		// The value is set first so the tween starts from the mirrored point rather than from
		// wherever the label was.
		tp.SetStartToCurrentValue();
		TweenAlpha ta = m_name.gameObject.GetComponent<TweenAlpha>();
		ta.value = 0f;
		ta.SetStartToCurrentValue();
		ta.PlayForward();
		// Polls each frame until the tween disables itself on finishing.
		while ( tp.enabled )
		{
			yield return null;
		}
	
		// 待ち
		if ( m_campaigns.Count == 1 )
		{
			yield return new WaitForSeconds( (float)( TimeUtil.GetDateTime( m_campaigns[ m_index ].end ) - TimeUtil.Now ).TotalSeconds );
		}
		else
		{
			yield return new WaitForSeconds( 5.0f );
		}
		
		// 退場
		tp = TweenPosition.Begin( m_name.gameObject, 0.5f, start );
		tp.worldSpace = false;
		tp.value = m_end_pos;
		tp.SetStartToCurrentValue();
		ta.PlayReverse();
		while ( tp.enabled )
		{
			yield return null;
		}
	
		// 非アクティブに
		foreach ( UIWidget w in m_name.transform.GetComponentsInChildren<UIWidget>() )
		{
			w.enabled = false;
		}	
		// 次を再生		
		StartCoroutine( DispNextCampain() );
	}
	
	/// <summary>
	/// Same sequence as DispNormal, but on the button label: it uses the fixed
	/// COMMON_CAMPAIN_SAILING title and leaves the background and caption unchanged.
	/// </summary>
	private IEnumerator DispButton()
	{
		foreach ( UIWidget w in m_name.transform.GetComponentsInChildren<UIWidget>() )
		{
			w.enabled = false;
		}
		foreach ( UIWidget w in m_button_name.transform.GetComponentsInChildren<UIWidget>() )
		{
			w.enabled = true;
		}	
		m_button_name.text = m_campaigns[ m_index ].text;
		m_move_button_title.text = Localization.Get("COMMON_CAMPAIN_SAILING");
		m_index++;
		if ( m_index == m_campaigns.Count )
		{
			m_campaigns = CampaignUtil.GetCurrentCampaigns();
			ClearNoDisplayCampaign();
			m_index = 0;
		}
		
		// 登場
		TweenPosition tp = TweenPosition.Begin( m_button_name.gameObject, 0.26f, m_btn_end_pos );
		tp.worldSpace = false;
		Vector3 start = m_btn_end_pos;
		start.y = -start.y;
		tp.value = start;
		tp.SetStartToCurrentValue();
		TweenAlpha ta = m_button_name.gameObject.GetComponent<TweenAlpha>();
		ta.value = 0f;
		ta.SetStartToCurrentValue();
		ta.PlayForward();
		while ( tp.enabled )
		{
			yield return null;
		}
	
		// 待ち
		if ( m_campaigns.Count == 1 )
		{
			yield return new WaitForSeconds( (float)( TimeUtil.GetDateTime( m_campaigns[ m_index ].end ) - TimeUtil.Now ).TotalSeconds );
		}
		else
		{
			yield return new WaitForSeconds( 5.0f );
		}
		
		// 退場
		tp = TweenPosition.Begin( m_button_name.gameObject, 0.5f, start );
		tp.worldSpace = false;
		tp.value = m_btn_end_pos;
		tp.SetStartToCurrentValue();
		ta.PlayReverse();
		while ( tp.enabled )
		{
			yield return null;
		}
	
		// 非アクティブに
		foreach ( UIWidget w in m_button_name.transform.GetComponentsInChildren<UIWidget>() )
		{
			w.enabled = false;
		}	
		// 次を再生		
		StartCoroutine( DispNextCampain() );
	}
}
