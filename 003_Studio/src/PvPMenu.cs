/*
 * Drives the colosseum menu with the same button layout as the grand arena menu, but ties the
 * badge to the colosseum badge and opens the deco point shop. The ranking and log buttons hide an
 * open SortieSelectWindow while their own window is shown and reactivate it from that window's
 * close event. The defense button instead closes the selection window and spawns a DefenceSelect
 * helper with a limit of 7 ships.
 */
using UnityEngine;


public class PvPMenu : MonoBehaviour {
	
	[SerializeField] private UIEventListener m_ranking_button;
	[SerializeField] private UILabel m_ranking_label;
	
	[SerializeField] private UIEventListener m_log_button;
	[SerializeField] private UILabel m_log_label;
	[SerializeField] private GameObject m_log_badge;

	[SerializeField] public UIEventListener m_defense_button;
	[SerializeField] private UILabel m_defense_label;

	[SerializeField] private UIEventListener m_deco_shop_button;
	/// <summary>
	/// Read-only access to the shop button for other components.
	/// </summary>
	public UIEventListener GetDecoShopButton { get { return m_deco_shop_button;} }
	
	/// <summary>
	/// Last badge state shown; Update changes the badge's active state only when the polled value
	/// differs from this.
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
		bool badge_pvp = UserDataManager.IsBadgeValid(BadgeType.COLOSSEUM);
		if(badge_pvp != prev_badge_pvp)
		{
			m_log_badge.SetActive(badge_pvp);
		}
		prev_badge_pvp = badge_pvp;
	}
	
	/// <summary>
	/// Selects the deco point shop type before the scout scene loads, using the same scene-change
	/// arguments as the grand arena menu.
	/// </summary>
	private void OnPointShopButton( GameObject go ) {
		ScoutMain.s_shoptype = ScoutMain.ShopType.DecoPointShop;
		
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
		// The selection window is only deactivated, not closed, so the close event can bring it
		// back. Instance is checked again on close in case the window was destroyed in the
		// meantime.
		if(SortieSelectWindow.Instance)
			SortieSelectWindow.Instance.gameObject.SetActive(false);
		
		var window = LeagueRankingWindow.Create(League.Type.PvP , null );
		window.eventClose = ()=>{
			if(SortieSelectWindow.Instance)
				SortieSelectWindow.Instance.gameObject.SetActive(true);
		};
	}
	private void OnClickLogButton(GameObject go){
		// Same hide-and-restore pattern as the ranking button, applied to the log window.
		if(SortieSelectWindow.Instance)
			SortieSelectWindow.Instance.gameObject.SetActive(false);
		
		PvPLogWindow window = PvPLogWindow.CreateAndOpen();
		window.eventClose = ()=>{
			if(SortieSelectWindow.Instance)
				SortieSelectWindow.Instance.gameObject.SetActive(true);
		};
		
	}
	
	private void OnClickDefenseButton(GameObject go){
		// The selection window is closed outright. DefenceSelect later waits until it is gone and
		// then opens a new selection window of its own.
		SortieSelectWindow.CloseWindow();
		GameObject gobj = new GameObject("DefenceSelect");
		SceneManager.AddChild (gobj);
		DefenceSelect defenceSelect = gobj.AddComponent<DefenceSelect>();
		// Set right after AddComponent, before Start runs on a later frame, so the limit is in
		// place when the window opens after the server response.
		defenceSelect.SetMax(7);
	}
	
	
	
}
