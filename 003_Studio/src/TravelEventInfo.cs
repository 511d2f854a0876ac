/*
 * Shows the travel event summary panel. SetUp starts the banner and requests the player's event
 * data. On success, the callback fills the point, rank and next-reward labels, and it activates
 * the panel when is_info_enable is 1. The rank is also written into UserDataManager's stored
 * ranking, which RefreshRanking later reads. A failed request changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TravelEventInfo : MonoBehaviour {
    [SerializeField]
    protected UILabel m_my_point_label = null;

    [SerializeField]
    protected UILabel m_my_rank_label = null;

    [SerializeField]
    protected UILabel m_next_reward_point_label = null;

	[SerializeField]
	protected GameObject m_next_reward_info;

    [SerializeField]
    protected UILabel m_next_reward_item_label = null;

	[SerializeField]
	protected UILabel m_next_reward_item_rarity = null;

	[SerializeField]
	protected Transform m_next_reward_icon_root = null;

	[SerializeField]
	protected UILabel m_next_reward_none_label = null;

	[SerializeField]
	protected WWWTexture m_banner_tex = null;

	[SerializeField]
	protected UIEventListener m_banner_button;

	private List<SvRotationBanner>	m_banner_list;

	private ConnectBase m_connector = new ConnectBase();
	private ItemIcon m_item_icon;
	private string m_banner_url;

	public void SetUp() {
		SetBanner();
		m_connector.Request(GameGetUserTravelEventDataRequest.Create(), (success, res) => {
			if (success) {
				GameGetUserTravelEventDataResponse response = res as GameGetUserTravelEventDataResponse;
				// The panel is only activated here; for any other value its active state stays as
				// it was.
				if (response.is_info_enable == 1) {
					gameObject.SetActive(true);
				}
				// マイポイント
				m_my_point_label.text = string.Format(Localization.Get("TRAVEL_MAP_USER_POINT"), response.my_point);

				// ランキング
				if (response.my_rank < 0) {
					m_my_rank_label.text = Localization.Get("TRAVEL_MAP_USER_RANKING_NONE");
				} else {
					SvUserCurrentRanking ranking = UserDataManager.CurrentRanking[RankingCountTypeDef.TRAVEL_POINT];
					if (ranking != null) {
						ranking.rank = response.my_rank;
						ranking.point = response.my_point;
					}
					m_my_rank_label.text = string.Format(Localization.Get("TRAVEL_MAP_USER_RANKING"), response.my_rank);
				}

				// 次回報酬
				if (response.next_reward != null && response.next_reward.remain_point > 0) {
					int category = response.next_reward.item_category;
					int id = response.next_reward.item_id;
					int num = response.next_reward.item_num;
					
					// 残りポイント
					m_next_reward_point_label.text = string.Format(Localization.Get("TRAVEL_MAP_NEXT_REWARD_REMAIN_POINT"), response.next_reward.remain_point);
					// 名前
					m_next_reward_item_label.text = ItemUtil.GetItemName(category, id);
					// アイコン
					m_item_icon = IconBase.Create<ItemIcon>(IconType.Item);
					m_item_icon.SetItem(category, id , num);
					m_item_icon.SetButtonStyle(false);
					m_item_icon.SetDepth(3);
					if (m_item_icon != null) {
						// The icon is parented under the root and reset to its origin at unit
						// scale, so the root sets its layout.
						Transform trans = m_item_icon.transform;
						trans.parent = m_next_reward_icon_root;
						trans.localPosition = Vector3.zero;
						trans.localScale = Vector3.one;
					}
					SetNextRewardActive(true);	// 報酬があれば有効化
					
					// Only item category 18 shows a rarity line, taken from HeroUtil.GetInitRarity
					// with the item id; other categories hide it.
					if(category == 18)
					{	
						m_next_reward_item_rarity.gameObject.SetActive(true);
						m_next_reward_item_rarity.text = string.Format(Localization.Get("TRAVEL_MAP_NEXT_REWARD_RARITY"), HeroUtil.GetInitRarity(id));
					}
					else
					{
						m_next_reward_item_rarity.gameObject.SetActive(false);
					}
					
				}else{	// 次回報酬が無いとき
					SetNextRewardActive(false);	// 次回報酬表示を無効化
					m_next_reward_item_rarity.gameObject.SetActive(false);
				}
			}
		}, false, true, null, null);
	}

	public void RefreshRanking() {
		SvUserCurrentRanking ranking = UserDataManager.CurrentRanking[RankingCountTypeDef.TRAVEL_POINT];
		// Only positive ranks are written, so an unranked or missing entry keeps the label that
		// SetUp wrote.
		if (ranking != null && ranking.rank > 0) {
			m_my_rank_label.text = string.Format(Localization.Get("TRAVEL_MAP_USER_RANKING"), ranking.rank);
		}
	}

	/** 次回報酬の項目エリアの表示設定 */
	private void SetNextRewardActive(bool is_active){
		// 次回報酬なしのエリアとあり表示を排他に
		m_next_reward_none_label.gameObject.SetActive(!is_active);
		// The no-reward label is set opposite to the reward label, points, info area and icon, so
		// one layout shows at a time.
		m_next_reward_item_label.gameObject.SetActive(is_active);

		m_next_reward_point_label.gameObject.SetActive(is_active);
		m_next_reward_info.SetActive(is_active);	// 報酬の情報表示領域の表示設定
		m_next_reward_icon_root.gameObject.SetActive(is_active);
	}


	private void SetBanner(){
		m_banner_list = BaseDataManager.GetRotationBanner( (int)eRotationBannerPosting.TRAVEL_MAP );
		// With no travel-map banners or no texture component, the button stays unwired and nothing
		// is downloaded.
		if( m_banner_list.Count == 0 ||
		    m_banner_tex == null )
		{
			return ;
		}
		if( 0 < m_banner_list.Count ){
			// Only the first banner is used: its action URL is kept for the click, and its image
			// is fetched as banner_file_name.png.
			m_banner_url = m_banner_list[0].action_url;
			m_banner_button.onClick = OnClickBanner;
			m_banner_tex.SetUrl( NetworkContext.bannerAssetURL );
			m_banner_tex.StartDownLoad( string.Format("{0}.png", m_banner_list[0].banner_file_name) );
		}
	}

	/** バナークリックイベント */
	private void OnClickBanner(GameObject go){
		// Opens an info window on the banner web URL joined with the stored action URL.
		InfoWindow.Open(null, NetworkContext.bannerWebURL + m_banner_url);
	}
}
