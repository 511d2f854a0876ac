using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base for labels that show a campaign-adjusted value while a matching campaign is active and put
/// the original value back when it ends.
/// </summary>
public abstract class CampaignPartsBase : MonoBehaviour {
	/// <summary> キャンペーン種類 </summary>
	public CampaignTypeDef m_type;
	/// <summary> 追加条件デリゲート </summary>
	public Func<bool> funcAdditionalCondition;
	
	/// <summary> キャンペーンデータ </summary>
	private SvCampaignData m_campaign_data;
	private ServerWebRequest m_request;

	/// <summary> 表示単価数 </summary>
	protected int m_number;
	/// <summary> 表示単価数 [キャンペーン前] </summary>
	protected int m_org_number;
	/// <summary> 表示整形方式 </summary>
	protected string m_format;
	/// <summary> クエストエリアID(キャンペーンの指定がエリア内の時に使用) </summary>
	protected int m_area_id;
	/// <summary> クエストタイプID(キャンペーンの指定がクエストタイプの時に使用) </summary>
	protected int m_quest_type;
	/// <summary> クエストID(キャンペーンの指定がクエストIDの時に使用) </summary>
	protected int m_quest_id;
			
	/// <summary> 表示開始時の表示処理継承用メソッド</summary>
	/// <param name="data">キャンペーンのデータ</param>
	protected abstract void CampainStart( SvCampaignData data );
	/// <summary> 表示終了時の表示処理継承用メソッド</summary>
	protected abstract void CampainEnd();
	
	private void Awake()
	{
		// Starts inactive so that OnEnable, and therefore the campaign check, runs only after
		// SetNumber has supplied a value.
		gameObject.SetActive( false );
	}
	
	/// <summary> 現在の表示数値取得 </summary>
	/// <returns>現在の表示値</returns>
	public int CrntNumber {
		get {
			return m_number;
		}
	}

	
	/// <summary> 効果値の表示実施 </summary>
	/// <param name="format">装飾情報</param>
	/// <param name="number">表示する対象の数値</param>
	public void SetNumber( string format, int number )
	{
		m_format = format;
		m_number = number;
		m_org_number = number;
		if( gameObject.activeSelf )
		{
			OnEnable();
		}
		else
		{
			gameObject.SetActive( true );
		}
	}
	
	private void OnEnable()
	{
		// キャンペーン対象であればオブジェクトをアクティブに
		if( CampaignUtil.HasCampaign ( out m_campaign_data, m_type, m_area_id, m_quest_type, m_quest_id ) &&
		    CampaignUtil.IsCampaignValid ( m_campaign_data, m_area_id, m_quest_type, m_quest_id ) )
		{
			// An extra condition, when given, must also pass; otherwise the value is shown without
			// the campaign.
			if( funcAdditionalCondition == null || ( funcAdditionalCondition != null && funcAdditionalCondition() ) )
			{
				gameObject.SetActive( true );
				CampainStart( m_campaign_data );			// 表示開始処理のコール
				// Deactivating the object stops this coroutine, so the end handling runs only if
				// the object stays active until the campaign end time.
				StartCoroutine( WaitCampaignEnd() );
			}
			else
			{
				gameObject.SetActive( false );
				CampainEnd();								// 表示終了処理のコール
			}
		}
		else
		{
			gameObject.SetActive( false );
			CampainEnd();									// 表示終了処理のコール
		}
	}
	
	void OnDestroy()
	{
	}
	
	/// <summary> キャンペーンが終了したら非アクティブにして、イベントを立てる </summary>
	private IEnumerator WaitCampaignEnd()
	{
		System.DateTime ed = TimeUtil.GetDateTime( m_campaign_data.end );
		TimeSpan span = ed - TimeUtil.Now;
		yield return new WaitForSeconds( (float)span.TotalSeconds );
		gameObject.SetActive( false );
		CampainEnd();	
	}
}
