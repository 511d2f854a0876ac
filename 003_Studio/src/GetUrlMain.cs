/*
 * Start sends a CommonGetUrlRequest with the build version and the Android platform constant.
 * CallbackGetUrl copies the reply's addresses into NetworkContext, the patch server setting and
 * GameFunction, and only then sets m_Done. A failed call returns early, so isDone stays false.
 * commonURL is set to rootURL rather than to a reply value, so later requests keep the same
 * server.
 */
using UnityEngine;

/// <summary>
/// The get_url scene: asks the root server (NetworkContext.rootURL) for the service addresses and
/// sets them (game, chat, patch server, web pages) before login; isDone once they are set.
/// </summary>
public class GetUrlMain : SingletonBase<GetUrlMain>
{
	ConnectBase m_Connector = new ConnectBase();
	bool m_Done = false;

	public bool isDone
	{
		get { return m_Done; }
	}

	void Start()
	{
		m_Connector.Request(CommonGetUrlRequest.Create(BundleInfo.GetBuildVersion(), 1, GameDef.PLATFORM_ANDROID), CallbackGetUrl, false);
	}

	void CallbackGetUrl(bool success, ServerWebResponse response)
	{
		if (!success) {
			return;
		}
		CommonGetUrlResponse res = response as CommonGetUrlResponse;
		NetworkContext.commonURL = NetworkContext.rootURL;
		NetworkContext.baseURL = res.base_data_url;
		NetworkContext.chatURL = res.chat_url;
		NetworkContext.assetURL = res.asset_bundle_url;
		NetworkContext.noticeWebURL = res.notice_url;
		NetworkContext.helpWebURL = res.help_url;
		NetworkContext.bannerWebURL = res.banner_web_url;
		NetworkContext.bannerAssetURL = res.banner_asset_url;
		NetworkContext.tokushouWebURL = res.tokushou_url;
		NetworkContext.policyWebURL = res.kiyaku_url;
		NetworkContext.pictureBookURL = res.picture_book_url;
		NetworkContext.inviteURL = res.invite_url;
		NetworkContext.contactURL = res.contact_url;
		NetworkContext.updateURL = res.update_url;
		NetworkContext.creditURL = res.credit_url;
		// The asset bundle URL also feeds ABD's patch server setting.
		ABD.PATCH_SERVER_URL = res.asset_bundle_url;
		GameFunction.SetGameFunctionData(res.functions);
		m_Done = true;
	}

	protected override void OnSingletonDestroy()
	{
		// Aborts only a request that is still in flight.
		if (m_Connector != null && m_Connector.IsConnecting) {
			m_Connector.Abort();
		}
	}
}
