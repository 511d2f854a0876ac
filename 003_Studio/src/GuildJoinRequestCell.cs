using UnityEngine;



/// <summary>
/// Row for one pending guild join request, with a confirmed cancel.
/// </summary>
public class GuildJoinRequestCell : MonoBehaviour
{
	// other / serialized 変数
	[SerializeField]
	private GuildProfile m_guild_profile;

	[SerializeField]
	private UIEventListener m_request_cancel_button;

	// other / public 変数
	public GuildJoinRequestList m_request_list;

	// other / private 変数
	private int guild_id;
	private int user_id;
	private ConnectBase m_Connector = new ConnectBase();

	/// <summary> Unity Start </summary>
	private void Start()
	{
		// Set in Start with =, so the cell keeps exactly one handler.
		m_request_cancel_button.onClick = this.OnClickCancelButton;
	}

	/// <summary> ギルド参加リクエストを送ったセルを初期化 </summary>
	/// <param name="request_list"> 出されたギルド参加リクエストが表示されているリスト </param>
	/// <param name="request_guild"> 出されたギルド参加リクエストを参照して描画する </param>
	public void SetJoinRequestCell(GuildJoinRequestList request_list, SvGuildSearchResult request_guild)
	{
		this.m_request_list = request_list;
		SetCellData(request_guild);
	}

	/// <summary> セルをセットアップ </summary>
	/// <param name="request_guild"> 参加リクエストを出したギルド </param>
	private void SetCellData(SvGuildSearchResult request_guild)
	{
		SvGuildMember		guild_member	= request_guild.guild_member;

		guild_id		= request_guild.guild_id;
		// The user id comes from the guild_member in the search result and is sent with the guild
		// id in the cancel request.
		user_id			= guild_member.user_id;

		m_guild_profile.SetGuildSearchResult(request_guild);
	}

	/// <summary> ギルド参加キャンセルボタンクリック </summary>
	/// <param name="go"> ボタンを持ったオブジェクト </param>
	private void OnClickCancelButton(GameObject go)
	{
		DialogMessage.Open(
			   DIALOG_KIND.GUILD_JOIN_REQUEST_CANCEL_CONFIRM,
			   null,
			   (WindowResponse.Reply rep) => {
					switch(rep) {
					case WindowResponse.Reply.YES:
						CancelJoinRequest();
						break;
					}
			   }
		);
	}

	/// <summary>ギルド参加キャンセル処理 </summary>
	private void CancelJoinRequest()
	{
		this.m_Connector.Request(
			GameGuildJoinRequestCancelRequest.Create(this.guild_id, this.user_id),
			this.CallbackCancelJoinRequest,
			false,
			true,
			this.JoinRequestCancelErrorHandler);
	}

	/// <summary> 通信のコールバック </summary>
	/// <param name="success"> 応答の成否. </param>
	/// <param name="response"> 応答. </param>
	private void CallbackCancelJoinRequest(bool success, ServerWebResponse response)
	{
		if (success) {
			// The row is removed only when the server accepts the cancel.
			m_request_list.DeleteRequestCell(this.gameObject);
		}
	}

	/// <summary> ギルド参加リクエストキャンセルエラー時ハンドラ </summary>
	/// <param name="response">受信データ</param>
	/// <return>正常処理実施フラグ</return>
	private bool JoinRequestCancelErrorHandler(ServerWebResponse response)
	{
		// Returning true means this handler dealt with the error. 2126 shows the server message
		// and closes the join window once it is dismissed; 2124 sends the player to the guild top
		// screen.
		if (ResCode.GUILD_REQUEST_REJECT == response.res_code) {
			UIDialogData dialog_data = new UIDialogData("", response.exception.Message, DialogBase.Type.Confirm, "DIALOG_BUTTON_YES", "DIALOG_BUTTON_YES");
			System.Action<WindowResponse.Reply> reply = (WindowResponse.Reply rep) => {
				this.m_request_list.CloseJoinWindow();
			};
			DialogMessage.Open(dialog_data, null, reply);

			return true;
		} else if(ResCode.GUILD_ALREADY_JOINED == response.res_code) {
			Guild.TransitionGuildTop(response.exception.Message);
			return true;
		}

		return false;
	}



}
