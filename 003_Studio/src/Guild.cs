/*
 * Keeps the player's guild state in static fields filled from the guild data request, and routes
 * the player into the guild scene or the join window depending on the result. Check and
 * RefreshGuildData both send that request through the one shared connector. BackScene uses the
 * same connector to refetch user data, and _BackScene aborts it when leaving. GuildErrorHandler
 * maps server result codes to confirmation dialogs whose reply sends the player to the guild top,
 * the GvG scene or the event map, or out of the guild.
 */
using System.Collections.Generic;
using System;

/**
 * Guild.cs
 * 
 * ギルドシーンの管理クラス
 */
public class Guild
{
	static SvGuildData s_guild_data;						//ギルドデータ
	static public SvGuildData GuildData{ get{ return s_guild_data;} }
	
	static SvGuildShopItem[] s_guild_shop_items;			//ギルドショップ商品データ
	static public SvGuildShopItem[] ShopItemData{ get{ return s_guild_shop_items;} }
	
	static SvGuildShopCommand[] s_guild_shop_commands;		//指揮官情報
	static public SvGuildShopCommand[] ShopCommandData
	{
		set{ s_guild_shop_commands = value; }
		get{ return s_guild_shop_commands; }
	}

	static DateTime s_guild_shop_command_gottime;			//指揮官情報の再取得
	static public DateTime ShopCommandGotTime
	{
		set{ s_guild_shop_command_gottime = value; }
		get{ return s_guild_shop_command_gottime; }
	}

	static SvGuildCampagin[] s_active_commands;				//配置中の指揮官
	static public SvGuildCampagin[] ActiveCommands
	{
		set{ s_active_commands = value; }		//活動指揮官一覧
		get{
			return s_active_commands;
		}
	}

	/// <summary>
	/// Searches the cached member list for the entry whose user_id matches the logged-in user;
	/// yields null when no guild data is cached or no member matches.
	/// </summary>
	static public SvGuildMember MyGuildMemberData
	{
		get{
			if(GuildData != null)
			{
				foreach(SvGuildMember member in GuildData.guild_member)
				{
					if(member.user_id == UserDataManager.UserID)
					{
						return member;
					}
				}
			}
			return null;
		}
	}
	
	public static bool s_debug_mode_gvg = false;

	static SvCampaignData[] s_event_campaign;									//イベントキャンペーンデータ
	static public SvCampaignData[] EventCampaignData{ get{ return s_event_campaign;} }

	static SvGuildRewardInfo s_guild_chain_reward;						//ギルドチェイン
	static public SvGuildRewardInfo GuildChainRewardData{ get{ return s_guild_chain_reward;} }

	//GvG
	static SvGvGTermResult s_gvg_term_result;							//梯子選出結果
	static public SvGvGTermResult GvGTermResultData
	{
		set{ s_gvg_term_result = value; }
		get{ return s_gvg_term_result;}
	}

	static SvGvGSeasonResult s_gvg_season_result;						//クランマッチ選出結果
	static public SvGvGSeasonResult GvgSeasonResultData
	{
		set{ s_gvg_season_result = value; }
		get{ return s_gvg_season_result; }
	}
	
	static int s_gvg_phase;												//GvGフェイズ
	static public int GvGPhase{ get{ return s_gvg_phase;} }				//GvGPhase

	private static ConnectBase m_Connector = new ConnectBase();

	static public void ClearGuildChainRewardData()
	{
		s_guild_chain_reward = null;
	}

	/// <summary>
	/// Fetches fresh guild data. On success it either caches the data and opens the guild scene,
	/// or, when the response has no guild, clears the cache and opens the join window. A failed
	/// request leaves the cache as it was and changes no scene.
	/// </summary>
	public static void Check()
	{
		if(IsCheck())
		{
			m_Connector.Request(GameGuildGetDataRequest.Create(), (success, response) =>
			{
				if(success)
				{
					GameGuildGetDataResponse _response = (GameGuildGetDataResponse)response;

					// A guild_id of 0 counts the same as a missing guild, so a response for a
					// player without a guild takes the else branch.
					if(_response.guild_data != null && _response.guild_data.guild_id != 0)
					{
						s_guild_data = _response.guild_data;
						s_guild_shop_items = _response.guild_shop_items;
						s_event_campaign = _response.guild_event;
						s_guild_chain_reward = _response.guild_chain_reward;
						s_gvg_term_result = _response.gvg_term_result;
						s_gvg_season_result = _response.gvg_season_result;
						// s_gvg_phase is written only here; RefreshGuildData leaves it at its
						// previous value.
						s_gvg_phase = _response.guild_gvg_phase;

						//ショップ指揮官情報を陳腐化
						s_guild_shop_commands = null;

						//ユーザーのギルドデータを設定
						UserDataManager.SetUserGuildData(MyGuildMemberData);
						// The cache, the cleared commander list and the user's member record are
						// all updated before the scene change is requested.
						StartGuild();
					}
					else
					{
						// After the cache is cleared, MyGuildMemberData returns null;
						// SetInvalidGuildID then zeroes the user's own guild id before the join
						// window opens.
						s_guild_data = null;
						SetInvalidGuildID();
						FormationGuild();
					}
				}
			});
		}
		else if(s_guild_data == null)
		{
			FormationGuild();
		}
		else
		{
			StartGuild();
		}
	}
	
	private static bool IsCheck()
	{
		return true;
	}

	private static void StartGuild()
	{
		SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.guild));
	}

	private static void FormationGuild()
	{
		GuildJoinWindow.CreateAndOpen();
	}
	
	/// <summary>
	/// Returns true when the code falls in one of the four groups below and a dialog has been
	/// opened for it, and false otherwise, leaving the response to the caller. RefreshGuildData
	/// passes this method as its error handler.
	/// </summary>
	public static bool GuildErrorHandler( ServerWebResponse response )
	{
		int code = response.res_code;
		// GUILD_PERMISSION_DENIED removes the guild; the GvG start codes lead to the GvG scene;
		// ILLEGAL_ARGUMENT and the guild chain codes lead to the event map; the remaining codes
		// lead to the guild top.
		switch( code )
		{
			//ギルド脱退済み
			case ResCode.GUILD_PERMISSION_DENIED: RemoveGuild( response.exception.Message ); return true;
			//GvG開始エラー
			case ResCode.GVG_MULTIPLE_SORTIE:
			case ResCode.GVG_STATUS_CHANGED:
			case ResCode.GVG_TIME_OVER:
			case ResCode.GVG_ALL_END:
				GvGStartError( response.exception.Message );
				return true;
			//メンテナンスなど
			case ResCode.ILLEGAL_ARGUMENT:
			case ResCode.GUILD_CHAIN_MULTIPLE_SORTIE:
			case ResCode.GUILD_CHAIN_STATUS_CHANGED:
			case ResCode.GUILD_CHAIN_TIME_OVER:
			case ResCode.GUILD_CHAIN_NOT_FOUND:
			case ResCode.GUILD_CHAIN_ALL_END:
			case ResCode.GUILD_CHAIN_GUILD_NOT_FOUND:
				GuildChainStartError( response.exception.Message );
				return true;
			//ギルドトップへ戻す
			case ResCode.GUILD_DUPLICATE_CREATION:
			case ResCode.GUILD_REQUEST_OFF:
			case ResCode.GUILD_ALREADY_JOINED:
			case ResCode.GUILD_ALREADY_LEFT:
			case ResCode.GVG_EVENT_NOT_FOUND:
			case ResCode.GVG_PERMISSION_DENIED:
			case ResCode.GVG_GUILD_NOT_FOUND:
			case ResCode.GVG_PHASE_PERMISSION_DENIED:
				TransitionGuildTop( response.exception.Message );
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// On confirmation, switches the open guild UI to its top tab; with no guild UI instance, Check
	/// runs instead, which fetches guild data again and opens the guild scene or the join window.
	/// </summary>
	public static void TransitionGuildTop( string context )
	{
		UIDialogData data = new UIDialogData (string.Empty, context, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_YES");
		DialogMessage.Open( data, null, ( reply ) => 
		{
			if ( GuildUI.Instance != null )
			{
				GuildUI.Instance.TabList.SelectButtonType( GuildUI.GuildContentType.Top );
			}
			else
			{
				Guild.Check();
			}
		}, true, UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
	}

	/// <summary>
	/// The user's guild id is zeroed before the dialog opens, so it is already invalid while the
	/// message shows; confirming leaves the scene with a user data refetch.
	/// </summary>
	private static void RemoveGuild( string context )
	{
		SetInvalidGuildID();

		UIDialogData data = new UIDialogData (string.Empty, context, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_YES");
		DialogMessage.Open( data, null, ( reply ) => 
		{
				BackScene( true );
		}, true, UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
	}
	
	/// <summary>
	/// User data is refetched when asked or when the previous scene was gvg, and the scene change
	/// waits for that response; if the refetch fails, no scene change happens.
	/// </summary>
	public static void BackScene(bool update_user_data)
	{
		//ギルド外にチェイン対戦などいった時にユーザ情報を再取得する
		if( update_user_data || SceneManager.PrevScene.name == "gvg" )	//GvGから戻る場合はユーザーデータの再取得が必要
		{
			m_Connector.Request(GameGetUserDataRequest.Create(), (success, response) =>
			{
				if(success)
				{
					UserDataManager.SetUserData(response.user_data, true);
					_BackScene();
				}
			});
		}
		else
		{
			_BackScene();
		}
	}

	/// <summary>
	/// Coming from gvg it loads the sim scene instead of popping the scene stack. A request still
	/// in flight on the shared connector is aborted after the scene change is requested.
	/// </summary>
	private static void _BackScene()
	{
		if(SceneManager.PrevScene.name == "gvg")
		{
			SceneManager.ChangeScene( SceneUtil.GetSceneChangeParam( Scene.sim ) );
		}
		else
		{
			SceneManager.BackScene( true , false );
		}

		if( m_Connector != null && m_Connector.IsConnecting )
		{
			//別シーンとの通信
			m_Connector.Abort();
		}
	}

	/// <summary>
	/// Already on event_map, only the sortie selection window is closed; elsewhere the event_map
	/// scene is loaded with its standard change parameters.
	/// </summary>
	private static void GuildChainStartError( string context )
	{
		UIDialogData data = new UIDialogData (string.Empty, context, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_YES");
		DialogMessage.Open( data, null, ( reply ) => 
		{
			if ( SceneManager.CurrentScene.name == "event_map" )
			{
				SortieSelectWindow.CloseWindow();
			}
			else
			{
				ChangeSceneParam param = SceneUtil.GetSceneChangeParam( Scene.event_map );
				SceneManager.ChangeScene( param.scene , param.type , true , param.stack , param.use_loading , param.fadein , param.fadeout , param.assetbundle , param.args );
			}
		}, true, UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
	}

	/// <summary>
	/// Changes to gvg only when not already there; inside gvg the dialog just closes.
	/// </summary>
	private static void GvGStartError( string context )
	{
		UIDialogData data = new UIDialogData (string.Empty, context, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_YES");
		DialogMessage.Open( data, null, ( reply ) => 
		{
			if ( ! SceneManager.CurrentScene.name.Equals( "gvg" ) )
			{
				SceneManager.ChangeScene( "gvg" , SceneManager.Type.Object , false , true , false , true , true , true , new KeyValuePair<string, object>[] { } );
			}
		}, true, UIAnchor.Side.Center,PANEL_TYPE.UI_DIALOG, true );
	}

	public static bool IsRefreshing{ get{ return m_is_refresh; } }

	static bool m_is_refresh = false;
	/// <summary>
	/// IsRefreshing is true while the request runs and is cleared in the callback whether or not it
	/// succeeded. Unlike Check, a reply without a guild leaves the cache as it was, and the GvG
	/// phase, commander list and user member record are not touched, nor is a scene changed.
	/// </summary>
	public static void RefreshGuildData()
	{
		//取得中フラグをON
		m_is_refresh = true;

		//マイギルドデータになにかをしたあとに再取得する
		m_Connector.Request(GameGuildGetDataRequest.Create(), (success, response) =>
		    {
				if(success)
				{
					GameGuildGetDataResponse _response = (GameGuildGetDataResponse)response;

					if(_response.guild_data != null && _response.guild_data.guild_id != 0)
					{
						s_guild_data = _response.guild_data;
						s_guild_shop_items = _response.guild_shop_items;
						s_event_campaign = _response.guild_event;
						s_guild_chain_reward = _response.guild_chain_reward;
						s_gvg_term_result = _response.gvg_term_result;
						s_gvg_season_result = _response.gvg_season_result;
					}
				}

				//取得終了
				m_is_refresh = false;
			},
			false, true, new ServerWebAccessManager.ErrorMessageHandler( GuildErrorHandler ) );
	}

	/// <summary>
	/// Acts only while the user has a guild id: the UserGuildData object gets guild_id 0 and is
	/// handed back to SetUserGuildData.
	/// </summary>
	public static void SetInvalidGuildID()
	{
		if(UserDataManager.GuildID != 0)
		{
			SvGuildMember userGuild = UserDataManager.UserGuildData;
			userGuild.guild_id = 0;
			UserDataManager.SetUserGuildData(userGuild);
		}
	}

	//アセットパス
	static public List<string> GetAssetPath()
	{
		// Builds a new list, so callers can add to it without changing
		// GvGTermResultProduct.SDPathList.
		List<string> pathList = new List<string>();

		//GvG_
		foreach( string path in GvGTermResultProduct.SDPathList )
		{
			pathList.Add( path );
		}

		return pathList;
	}
}
