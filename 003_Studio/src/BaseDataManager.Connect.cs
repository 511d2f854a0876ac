/// <summary>
/// The basedata scene's part of BaseDataManager: once get_url has set NetworkContext.baseURL, the
/// master data is asked for there and handed to SetBaseData.
/// </summary>
public partial class BaseDataManager
{
	ConnectBase m_connector = new ConnectBase();
	bool m_requested = false;

	void Update()
	{
		if (m_requested || string.IsNullOrEmpty(NetworkContext.baseURL)) {
			return;
		}
		m_requested = true;
		m_connector.Request(GameGetBaseDataRequest.Create(), CallbackBaseData, false);
	}

	void CallbackBaseData(bool success, ServerWebResponse response)
	{
		if (!success) {
			return;
		}
		SetBaseData((response as GameGetBaseDataResponse).base_data);
	}

	protected override void OnSingletonDestroy()
	{
		if (m_connector != null && m_connector.IsConnecting) {
			m_connector.Abort();
		}
	}
}
