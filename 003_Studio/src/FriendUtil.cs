// ====================================================================================================
//
// 友達関連のUI表示再計算処理
//
// ====================================================================================================
using UnityEngine;
using System;

public class FriendUtil 
{
	//遠征時の提督
	public static int	VisitFriendGuildID		{ get; private set; }	//付き添いの提督(-1だとありえないデータ,0だと提督かけてない)
	/// <summary>
	/// Both visit values are set only by VisitFriend's success callback and keep the last visited
	/// friend's guild.
	/// </summary>
	public static string VisitFriendGuildName	{ get; private set; }	//付き添いの提督の名前(訪問時)


	//友達要請管理クラスを作ります
	public static RequestFriend CreateRequestFriend(ConnectBase connector, Action<bool, ServerWebResponse> callback = null)
	{
		// When callback is null, the returned object uses its own callback, which records isDone
		// and isSuccess.
		return new RequestFriend(connector, callback);
	}

	/// <summary>
	/// 友達要請完了ダイアログ
	/// </summary>
	public static DialogBase OpenRequestedCompleteDialog(string friend_name, Action opened = null, Action<WindowResponse.Reply> closed = null)
	{
		// A confirm dialog with the friend's name inserted into the message and a single OK
		// button.
		UIDialogData param = new UIDialogData(Localization.Get("FRIEND_REQUESTED_DIALOG_TITLE"),
														string.Format(Localization.Get("FRIEND_REQUESTED_DIALOG_CONTEXT"), friend_name),
															DialogBase.Type.Confirm,
															Localization.Get("FRIEND_RELEASE_DIALOG_OK_BTN"));

		return DialogMessage.Open(param, opened, closed, false, UIAnchor.Side.Center , PANEL_TYPE.UI_DIALOG , true);
	}


	//===============================================
	//友達の港に行く処理
	public static void VisitFriend(int friend_user_id, string friend_name, int friend_level, ConnectBase connector = null)// friendセット等をする
	{
		//コネクタがnullなら作成
		if (connector == null)
		{
			// A fresh connector is used when the caller passes none.
			connector = new ConnectBase();
		}

		//かけたらリクエストを開始
		connector.Request(GameGetUserDataOthersRequest.Create(friend_user_id), (success, response) =>
		{
			//成功したらデータ処理
			if (success)
			{
				GameGetUserDataOthersResponse others_response = response as GameGetUserDataOthersResponse;

				//ユーザー情報をセット
				//ユーザー情報を再セット(遠征には混じらない名前といったパラメータだけ取得するのが目的)
				others_response.user_data.param = new SvUserParam();
				// Replaces the fetched param with a new SvUserParam that holds only the name and
				// level passed by the caller, so its other fields keep their default values.
				others_response.user_data.param.name = friend_name;
				others_response.user_data.param.level = friend_level;
				UserDataManager.SetUserData(others_response.user_data ,true);

				//サーバーの時間と同期
				TimeManager.ServerTime = others_response.server_time;

				//訪問先の提督IDと提督名をセットしておく
				FriendUtil.VisitFriendGuildID = others_response.guild_id;
				FriendUtil.VisitFriendGuildName = others_response.guild_name;

				//シムかどうか
				//_offlineが指定されたシーン名を持っていたらそっちに行くのはもうなくなっていた
				//だからそのまま友達の港に飛ぶ
				if( SimMain.GetSimMain() != null )
				{
					// When a sim scene is running, the player parameter UI is hidden and the scene
					// is changed through SimMain. Otherwise SceneManager changes the scene
					// directly. On a failed request nothing happens here.
					UIPlayerParameter.SetActive(false);
					SimMain.ChangeSceneFromSim("sim_friend", SceneManager.Type.Object);
				}
				else
				{
					SceneManager.ChangeScene("sim_friend", SceneManager.Type.Object);
				}
			}
		}, false, true, null, null);
	}

	public static void VisitFriend(SvFriendProfileData friend_data, ConnectBase connector = null)
	{
		VisitFriend(friend_data.user_id, friend_data.name, friend_data.level, connector);
	}

	public static bool CanPlayShareQuest(SvFriendProfileData friend_data)
	{
		// The position id must be positive, and the limit must be strictly later than now.
		return ((friend_data.share_quest_position_id > 0)
					&& (TimeUtil.GetDateTime(friend_data.share_quest_limit_time) > TimeUtil.Now)
					);
	}



	/// <summary>
	/// 要請クラス
	/// </summary>
	public class RequestFriend
	{
		private ConnectBase						m_Connector;
		private Action<bool, ServerWebResponse> m_Callback;

		/// <summary>
		/// 送信が終了しているか
		/// </summary>
		public bool isDone		{ get; private set; }
		/// <summary>
		/// 送信が成功しているか
		/// </summary>
		public bool isSuccess	{ get; private set; }

		public RequestFriend(ConnectBase connector, Action<bool, ServerWebResponse> callback)
		{
			m_Connector = connector;
			// A caller-supplied callback replaces CallbackRequest, so in that case isDone and
			// isSuccess are never set and stay false.
			m_Callback = (callback != null) ? callback : CallbackRequest;
			isDone = false;
			isSuccess = false;
		}

		/// <summary>
		/// 友達要請(通常)
		/// </summary>
		public void SendRequest(int user_id, int req_place)
		{
			// Sends with no error message handlers.
			SendRequest(user_id, req_place, null, null);
		}

		/// <summary>
		/// 友達要請(エラーメッセージハンドラ付き)
		/// </summary>
		public void SendRequest(int user_id, int req_place, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal)
		{
			// The outcome reaches m_Callback, either the caller's callback or CallbackRequest.
			m_Connector.Request(GameRequestFriendRequest.Create(user_id, req_place), m_Callback, true, true, errmsgHandler, errmsgHandlerFatal);
		}

		/// <summary>
		/// 要請した際のデフォルトでのコールバック
		/// </summary>
		private void CallbackRequest(bool success, ServerWebResponse response)
		{
			// Polling code can read isDone and then isSuccess to learn the result.
			isSuccess = success;
			isDone = true;
		}
	}
}
