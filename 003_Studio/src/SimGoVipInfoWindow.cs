/*
 * Shows the user's VIP level, the progress toward the next level and a pageable description of
 * each level's benefits. The level and total spend live in statics set by CallbackUserVipData,
 * which refreshes the window if one is open. CreateAndOpen builds the window, wires its buttons
 * and records it as the open instance, and OnClosed clears that record.
 * vip_levels_cumulative_number gives the total spend each level 0 to 15 needs, and
 * GetVipLevelBaseData builds per-level tables on first use.
 */
using System;
using System.Collections.Generic;
using GameUtil;
using UnityEngine;

public class SimGoVipInfoWindow : FullWindowBase{

	private static SimGoVipInfoWindow m_sim_vip_window = null;

	[SerializeField]
	private UIButton m_daimon_button;
	
	[SerializeField]
	private UILabel m_daimon_label;
	[SerializeField]
	private UILabel m_vip_level = null;
	[SerializeField]
	private UISprite m_vip_bar = null;
	[SerializeField]
	private UICustomLabel m_vip_need;
	[SerializeField]
	private UICustomLabel m_next_up_level;

	[SerializeField]
	private UILabel m_vip_current_level;
	[SerializeField]
	private UILabel m_vip_include_level;
	[SerializeField]
	private UILabel m_vip_prev_level;
	[SerializeField]
	private UILabel m_vip_next_level;
	[SerializeField]
	private UILabel m_vip_text;
	[SerializeField]
	private UIButton m_vip_prev_button;
	[SerializeField]
	private UIButton m_vip_next_button;

	[SerializeField]
	private GameObject m_loading_icon = null;
	[SerializeField]
	private GameObject m_vip_view = null;
	
	public static int UserVipLevel = 0;
	public static int UserTotalPrice = 0;
	
	/// <summary>
	/// Indexed by VIP level, so reaching level 3 needs a cumulative 2000; the 16 entries cover
	/// levels 0 to vipMax.
	/// </summary>
	private static int[] vip_levels_cumulative_number = new int[]{ 0,120,1000,2000,4000,10000,20000,40000,100000,200000,400000,600000,800000,1000000,1200000,1400000 };
	private static Dictionary<string, int[]> VipLevelBaseData = new Dictionary<string, int[]>();

	/// <summary>
	/// The level whose benefits are shown. The arrows keep it between 0 and vipMax because
	/// RefreshWindow hides the arrow at each end.
	/// </summary>
	private int m_vip_display_level = 1;

	private const int vipMax = 15;

	private const string govipPath = "Assets/Resources/Caldeza/WarPirates/Prefab/sim_govip_info_window.prefab";

	public static void CallbackUserVipData(bool success, ServerWebResponse response)
	{
		// A failed request leaves the previous statics unchanged.
		if (success)
		{
			GameGetGoVipDataResponse responceData = response as GameGetGoVipDataResponse;
			UserVipLevel = responceData.vipLevel;
			UserTotalPrice = responceData.totalPrice;

			if (m_sim_vip_window != null)
			{
				m_sim_vip_window.SetUserVipViewInfo();
			}
		}
	}
	
	public static int[] GetVipLevelBaseData (string vipDataKey)
	{
		// Only the ProductionTime table is ever built; any other key that is not already cached
		// returns null.
		if (vipDataKey.Equals("ProductionTime") && !VipLevelBaseData.ContainsKey(vipDataKey)){

			List<int> productionTimeCostDecrease = new List<int>();
			
			// Builds Length + 1 = 17 entries: levels 0-5 get 0, 6-8 get 2, 9-11 get 4, 12-13 get 6
			// and 14-16 get 8.
			for(int i = 0; i < vip_levels_cumulative_number.Length + 1; i++)
			{
				if (i < 6)
				{
					productionTimeCostDecrease.Add (0);
				}
				else if (i < 9)
				{
					productionTimeCostDecrease.Add (2);
				}
				else if (i < 12)
				{
					productionTimeCostDecrease.Add (4);
				}
				else if (i < 14)
				{
					productionTimeCostDecrease.Add (6);
				}
				else
				{
					productionTimeCostDecrease.Add (8);
				}
			}
			
			VipLevelBaseData.Add("ProductionTime", productionTimeCostDecrease.ToArray());
			
		}
		
		if (VipLevelBaseData.ContainsKey(vipDataKey))
		{
			return VipLevelBaseData[vipDataKey];
		}
		
		return null;
	}
	
	public static SimGoVipInfoWindow CreateAndOpen(){
		
		SimGoVipInfoWindow goVip = (SimGoVipInfoWindow)CreateContentAndFullWindow(govipPath, PANEL_TYPE.UI_DIALOG);
		
		goVip.SetDelegate();

		goVip.m_full_window.gameObject.SetActive (true);
		
		goVip.Open();
		
		goVip.InitializeUI();
		
		// Recorded after InitializeUI, so a server callback only refreshes a window whose buttons
		// are already wired.
		m_sim_vip_window = goVip;
		
		
		return goVip;
	}
	
	protected override void OnClosed(){
		m_full_window.gameObject.SetActive (false);
		UIManager.DestroyUIObject(m_full_window.gameObject);
		
		// Clearing the static stops CallbackUserVipData from touching a destroyed window.
		if (m_sim_vip_window != null){
			m_sim_vip_window = null;
		}
		
	}

	protected override void OnClose (){
		base.OnClose ();
	}


	private void SetLoadingView (bool isActive)
	{
		m_loading_icon.SetActive (false);
		m_vip_view.SetActive (!isActive);
	}

	private void InitializeUI()
	{

		m_daimon_button.onClick.Add( new EventDelegate(OnClickGemButton));
		m_daimon_label.text = Localization.Get("GACHA_BTN_CP");
		m_vip_prev_button.onClick.Add (new EventDelegate (OnClickLeftArrow));
		m_vip_next_button.onClick.Add (new EventDelegate (OnClickRightArrow));
		
		
		SetUserVipViewInfo();
		RefreshWindow();
	}
	private void OnClickGemButton()
	{
		ShopWindow.Open(null, null);
	}
	private void OnClickLeftArrow()
	{
		m_vip_display_level -= 1;
		RefreshWindow();
	}

	private void OnClickRightArrow()
	{
		m_vip_display_level += 1;
		RefreshWindow();
	}
	private void RefreshWindow()
	{
		if (m_vip_display_level == 0)
		{
			m_vip_prev_button.gameObject.SetActive(false);
			m_vip_prev_level.gameObject.SetActive(false);
			m_vip_include_level.gameObject.SetActive(false);
		}
		else
		{
			m_vip_prev_button.gameObject.SetActive(true);
			m_vip_prev_level.gameObject.SetActive(true);
			m_vip_include_level.gameObject.SetActive(true);
		}
		
		if (m_vip_display_level == vipMax)
		{
			m_vip_next_button.gameObject.SetActive(false);
			m_vip_next_level.gameObject.SetActive(false);
		}
		else
		{
			m_vip_next_button.gameObject.SetActive(true);
			m_vip_next_level.gameObject.SetActive(true);
		}
		
		SetUIViewInfo();
	}

	public void SetUserVipViewInfo()
	{
		
		// UserVipLevel must lie within 0..vipMax, because every level below the maximum reads the
		// next threshold.
		if (UserVipLevel != vipMax)
		{
			// For example, level 2 with a total of 1500 needs 2000 - 1500 = 500 more, and the bar
			// fills (1500 - 1000) / (2000 - 1000) = 0.5.
			int nextUpcoversPrice  = vip_levels_cumulative_number[UserVipLevel + 1] - UserTotalPrice;
			
			string userAmount = IconTagDef.Get_24 (3, 0) + "  [00F0FF]" + nextUpcoversPrice.ToString ("N0") + "[-]";
			m_vip_need.SetTagText(string.Format(Localization.Get("Caldeza_Vip_NeedMore"), userAmount, (UserVipLevel + 1).ToString()));
			m_next_up_level.SetTagText(Localization.Get("Caldeza_Vip_PremiumOnly"));
			
			float persentage = (float)(UserTotalPrice - vip_levels_cumulative_number[UserVipLevel]) / (float)(vip_levels_cumulative_number[UserVipLevel + 1] - vip_levels_cumulative_number[UserVipLevel]);
			m_vip_bar.fillAmount = persentage;
		}
		else
		{

			m_vip_need.SetTagText(string.Empty);
			m_next_up_level.SetTagText(string.Empty);

			m_vip_bar.fillAmount = 1;
		}
		
		m_vip_level.text = UserVipLevel.ToString();

		// A view below the user's level jumps to that level, so the window opens on the user's own
		// benefits.
		if (m_vip_display_level < UserVipLevel ){
			m_vip_display_level = UserVipLevel != 0 ? UserVipLevel : 1 ;
			RefreshWindow();
		}

	}
	
	private void SetUIViewInfo()
	{
		int prevLevel = m_vip_display_level - 1;
		int nextLevel = m_vip_display_level + 1;
		
		m_vip_current_level.text = string.Format("VIP {0} Benenfits", m_vip_display_level.ToString());
		// At display level 3 this gives includes 0-2, previous Vip 2 and next Vip 4; at level 1
		// the includes range is just 0.
		m_vip_include_level.text = string.Format("IncIudes VIP {0} Benefits", (prevLevel >= 1)? "0-" + prevLevel.ToString() : "0");
		m_vip_prev_level.text = string.Format("View\nVip {0}", (prevLevel > 0)?  prevLevel.ToString() : "0");
		m_vip_next_level.text = string.Format("View\nVip {0}", (nextLevel < vipMax)? nextLevel.ToString() : vipMax.ToString());
		
		m_vip_text.text = GetVipLevelInfo(m_vip_display_level);
	}

	private string GetVipLevelInfo(int vipLevel){
		// Level 0 has no benefits text; other levels look up Caldeza_Vip_Level_ followed by the
		// number.
		if (vipLevel > 0){
			string result = Localization.Get("Caldeza_Vip_Level_" + vipLevel.ToString());
			return result;
		}
		return string.Empty;
	}

}
