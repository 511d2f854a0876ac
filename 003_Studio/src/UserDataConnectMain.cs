using UnityEngine;

/// <summary>
/// The userdata scene: fetches the player's data from the game server after login and hands it
/// to UserDataManager; IsCompleted once it is in.
/// </summary>
public class UserDataConnectMain : SingletonBase<UserDataConnectMain>
{
	ConnectBase m_Connector = new ConnectBase();

	public bool IsCompleted { get; private set; }

	void Start()
	{
		m_Connector.Request(GameGetUserDataRequest.Create(), CallbackUserData, false);
	}

	void CallbackUserData(bool success, ServerWebResponse response)
	{
		if (!success) {
			return;
		}
		GameGetUserDataResponse res = response as GameGetUserDataResponse;
		UserDataManager.SetUserData(res.user_data, true);
		UserDataManager.SetUserGuildData(res.user_guild_data);
		UserDataManager.FriendCode = res.friend_code;
		GameFunction.SetGameFunctionData(res.functions);
		TimeManager.ServerTime = res.server_time;
		IsCompleted = true;
	}

	protected override void OnSingletonDestroy()
	{
		if (m_Connector != null && m_Connector.IsConnecting) {
			m_Connector.Abort();
		}
	}
}
