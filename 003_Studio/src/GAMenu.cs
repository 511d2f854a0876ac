/*
 * Wires up the grand arena menu buttons: ranking, battle log, an optional defense-setting button
 * and the point shop, each with a localized label where one is assigned. Start attaches the click
 * handlers. Update polls the grand arena badge every frame and toggles the log badge only when its
 * value changes.
 */
using UnityEngine;


public class GAMenu : MonoBehaviour {
	
	[SerializeField] private UIEventListener m_ranking_button;
	[SerializeField] private UILabel m_ranking_label;
	
	[SerializeField] private UIEventListener m_log_button;
	[SerializeField] private UILabel m_log_label;
	[SerializeField] private GameObject m_log_badge;

	[SerializeField] public UIEventListener m_defense_button;
	[SerializeField] private UILabel m_defense_label;

	[SerializeField] private UIEventListener m_deco_shop_button;

	/// <summary>
	/// Last badge state shown. Awake hides the badge to match this initial false value.
	/// </summary>
	bool prev_badge_pvp = false;
	void Awake()
	{
		m_log_badge.SetActive(prev_badge_pvp);
	}
	
	
	
	// Use this for initialization
	void Start () {
		m_ranking_button.onClick  = OnClickRankingButton;
		m_ranking_label.text  = Localization.Get("SIM_UI_RANKING");

		// The defense button is optional in the prefab; if it is not assigned, its label is not
		// set either.
		if(m_defense_button != null)
		{
			m_defense_button.onClick  = OnClickDefenseButton;
			m_defense_label.text  = Localization.Get("SIM_UI_DEFFENSE");
		}

		m_log_button.onClick  = OnClickLogButton;
		m_log_label.text  = Localization.Get("SIM_UI_LOG");

		m_deco_shop_button.onClick = OnPointShopButton;
	}
	
	// Update is called once per frame
	void Update () {
		bool badge_pvp = UserDataManager.IsBadgeValid(BadgeType.GRAND_ARENA);
		if(badge_pvp != prev_badge_pvp)
		{
			m_log_badge.SetActive(badge_pvp);
		}
		prev_badge_pvp = badge_pvp;
	}
	
	/// <summary>
	/// Sets the grand arena shop type before switching to the scout scene. It uses the
	/// simulation-specific scene change when the simulation scene is running.
	/// </summary>
	private void OnPointShopButton( GameObject go ) {
		ScoutMain.s_shoptype = ScoutMain.ShopType.GrandArenaShop;
		
		if ( SimMain.GetSimMain() != null ) {
			SimMain.ChangeSceneFromSim( "scout",
			                         SceneManager.Type.Object,
			                         false, true,
			                         false, true, true, true );
		}
		else {
			SceneManager.ChangeScene( "scout",
			                         SceneManager.Type.Object,
			                         false, true,
			                         false, true, true, true );
		}
	}
	
	
	private void OnClickRankingButton(GameObject go){	
		// The ranking window is created with the grand arena league type, and nothing is
		// subscribed to its close event.
		LeagueRankingWindow window = LeagueRankingWindow.Create(League.Type.GA , null );
	}
	private void OnClickLogButton(GameObject go){
		GrandArenaLogWindow.CreateAndOpen();
	}
	
	private void OnClickDefenseButton(GameObject go){
		GrandAreanaSettingWindow.Open(true);
	}
	
	

	

}
