/*
 * Shows a downloadable offer banner. Set stores the offer data and click handler, starts the
 * download from the banner URL, and runs a coroutine that checks IsDone once per frame. When the
 * download is done, it hides the spinner and shows the button, message and button text. A click
 * passes this cell to the handler, if one is set.
 */
using UnityEngine;
using System.Collections;


public class ShopOfferItemCell : MonoBehaviour
{
	public delegate void ClickEventHandler( ShopOfferItemCell cell );

	public UILabel m_message;
	public WWWTexture m_dl_texture;
	public UIEventListener m_button;
	public UICustomLabel m_btn_label;
	public GameObject m_spinner;

	SvUserCpShopOfferItem data;
	ClickEventHandler onClick;

	public SvUserCpShopOfferItem Data { get { return data; } }

	void Awake( )
	{
		// The button stays hidden until the download finishes, so it cannot be clicked before the
		// offer text appears.
		m_button.gameObject.SetActive(false);
		m_message.text = string.Empty;

		m_button.onClick = OnClick_Purchase;
	}

	public void Set( SvUserCpShopOfferItem data, ClickEventHandler click )
	{
		this.data = data;
		this.onClick = click;

		m_dl_texture.SetUrl(NetworkContext.bannerAssetURL);
		m_dl_texture.StartDownLoad(data.img_name);
		StartCoroutine(Coroutine_WaitforDl());

	}

	IEnumerator Coroutine_WaitforDl()
	{
		while( !m_dl_texture.IsDone ){
			yield return null;
		}

		m_spinner.SetActive(false);
		m_button.gameObject.SetActive(true);
		m_message.text = data.message;
		m_btn_label.SetTagText(data.btn_msg);
	}

	void OnClick_Purchase( GameObject go )
	{
		if( onClick != null ) {
			onClick( this );
		}
	}
}
