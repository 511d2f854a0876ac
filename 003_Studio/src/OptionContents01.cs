/*
 * Fills the player profile tab of the options screen from UserDataManager: name, rank with exp
 * toward the next rank, paid and free CP, transfer id, build label and the leader hero's icon.
 * Awake fills the labels and wires the buttons. The achievements button appears only while signed
 * in to Google Play Games, and Update hides it after a sign-out. Disabling or destroying the tab
 * aborts asset downloads and removes the download UI group and scene.
 */
using UnityEngine;
using PelbeNex.WarPirates;

public class OptionContents01 : MonoBehaviour
{
	[SerializeField]
	private UILabel m_player_name;
	[SerializeField]
	private UILabel m_player_rank;
	[SerializeField]
	private UILabel m_next_rank;
	[SerializeField]
	private UILabel m_hero_name;
	[SerializeField]
	private UILabel m_cp_charge;
	[SerializeField]
	private UILabel m_cp_free;
	[SerializeField]
	private GameObject m_hero_icon_grid;
	[SerializeField]
	private UILabel m_transfer_id;
	[SerializeField]
	private UILabel m_revision;
	[SerializeField]
	private UIEventListener m_picturebook_button;
	[SerializeField]
	private UIEventListener m_download_button;
	[SerializeField]
	private UIEventListener m_username_button;
	[SerializeField]
	private UIEventListener m_google_plus_button;
	[SerializeField]
	private UIEventListener m_google_achievement;


	// ゲームデータ確認と更新ウィンドウクラス
	NewDownloadManager new_download_manager_window;


	/// <summary>
	/// 名前が変更されているか
	/// </summary>
	public bool IsChanagedUserName{get; private set;}

	public void Awake()
	{
		SetText();
		m_picturebook_button.onClick	= OnClickPicutreBook;
		m_download_button.onClick		= OnClickDownload;
		m_username_button.onClick		= OnClickUserName;
		m_google_plus_button.onClick	= OnClickGooglePlus;
		if (GooglePlayGameServiceUtil.IsSignIn()) {
			m_google_achievement.onClick	= OnClickGoogleAchievement;
		} else {
			m_google_achievement.gameObject.SetActive(false);
		}
		IsChanagedUserName			= false;
	}

	public void OnDestroy()
	{
		DownloadEnd();
	}

	public void OnDisable()
	{
		DownloadEnd();
	}

	void Update ()
	{
		if (!GooglePlayGameServiceUtil.IsSignIn()) {
			m_google_achievement.gameObject.SetActive(false);
		}
	}


	/// <summary>描画順序の変更</summary>
	public void SetPanelDepth(int depth) {
		UIPanel panel = m_hero_icon_grid.GetComponent<UIPanel>();
		if (panel) {
			panel.depth = depth;
		}
	}

	private void SetText() {
		m_player_name.text = UserDataManager.Param.name;
		m_player_rank.text = UserDataManager.Param.level.ToString();
		m_next_rank.text = Localization.Get("OPTION_NEXT_RANK");
		// The template's {0} becomes the current exp and {1} becomes GetNextLevelExp, so exp 120
		// at a level whose next level needs 300 shows 120 and 300.
		m_next_rank.text = m_next_rank.text.Replace("{0}", UserDataManager.Param.exp.ToString());
		m_next_rank.text = m_next_rank.text.Replace("{1}", GetNextLevelExp().ToString());
		m_cp_charge.text = SimFunc.GetResourcesStr(UserDataManager.Cp.cp_buy);
		m_cp_free.text = SimFunc.GetResourcesStr(UserDataManager.Cp.cp_free);
		m_transfer_id.text  = string.Format(Localization.Get("OPTION_TRANSFER_ID"), PlayerPrefs.GetString("account_id"));
		m_revision.text     = "ver.1.0.8.3 rev."+ BuildTime.BUILD_REVISION;

		SetHeroIcon();
	}

	/// <summary>
	/// Returns the next level's req_exp, for example level 11's value at level 10. When no
	/// next-level entry exists, it falls back to the current level's value, and to 0 if neither
	/// entry is found.
	/// </summary>
	private int GetNextLevelExp()
	{
		int next_lv = UserDataManager.Param.level + 1;
		SvUserLevelData dataNext = BaseDataManager.GetSvUserLevelData(next_lv);
        SvUserLevelData dataCurrent = BaseDataManager.GetSvUserLevelData(UserDataManager.Param.level);

        if (dataNext != null)
        {
            return dataNext.req_exp;
        }
        else if(dataCurrent != null)
        {
            return dataCurrent.req_exp;
        }
		return 0;
	}

	/// <summary>
	/// Returns the hero in soldiers[0] of the first BIG ship that has a soldier list, or null;
	/// ships without table data are skipped.
	/// </summary>
	private SvUserHeroData GetMotherShipUserHeroData() {
		foreach (var svData in UserDataManager.Ships.Values)
		{
			var shipData = DataTableManager.GetData<ClShipData>(svData.ship_id);
			if (shipData == null) {continue;}
			if (shipData.ship_type != (int)ShipType.BIG) {continue;}
			if (svData.soldiers == null) {continue;}
			return svData.soldiers[0].hero;
		}
		return null;
	}


	private void SetHeroIcon()
	{
		SvUserHeroData svHeroData = HeroUtil.GetLeaderHeroData();
		// With no leader hero, the icon grid and the hero name label are left unchanged.
		if (svHeroData == null) return;

		HeroIcon heroIcon = HeroIcon.Create();
		heroIcon.SetHero(svHeroData, HeroUtil.IsAwoken(svHeroData.hero_id), HeroUtil.GetEventSpecialPoint(svHeroData.hero_id), HeroUtil.GetEventSpecialExp(svHeroData.hero_id), false);
		// Reparenting keeps world values, so scale and position are reset to place the icon at the
		// grid origin at its own size.
		heroIcon.gameObject.transform.parent = m_hero_icon_grid.gameObject.transform;
		heroIcon.gameObject.transform.localScale = Vector3.one;
		heroIcon.gameObject.transform.localPosition = Vector3.zero;

		m_hero_name.text = HeroUtil.GetName(svHeroData.hero_id);
	}

	/// <summary>図鑑ボタンを押した</summary>
	void OnClickPicutreBook(GameObject go) {
		// Building inside the named group lets the close callback remove the whole picture book UI
		// with one ClearGroup call.
		UIManager.BeginGroup("picture_book");
		GameObject obj = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Common/picture_book.prefab", PANEL_TYPE.UI_DIALOG, UIAnchor.Side.Center, null);
		UIManager.EndGroup();
		PictureBookWebView webView = obj.GetComponent<PictureBookWebView>();
		webView.eventClose = () => {
			UIManager.ClearGroup("picture_book");
		};
	}

	void OnClickDownload(GameObject go)
	{
		// The download manager window is created on the first click and reused afterwards.
		if( null == new_download_manager_window ){
			new_download_manager_window = NewDownloadManager.Create();
		}
		new_download_manager_window.OpenWindow();
	}


	/// <summary>
	/// Called from both OnDisable and OnDestroy, so downloads stop whenever the tab goes away, even
	/// if the tab is only hidden.
	/// </summary>
	private void DownloadEnd()
	{
		AssetBundleDownload.Instance.Abort();
		UIManager.ClearGroup("download_ui");
		SceneManager.RemoveScene("download");
	}

	void OnClickGooglePlus(GameObject go)
	{
		// Toggles sign-in. The achievements button is wired and shown only in the success
		// callback, and it is hidden at once on sign-out.
		if (!GooglePlayGameServiceUtil.IsSignIn()) {
			GooglePlayGameServiceUtil.SignIn(() => {
				m_google_achievement.gameObject.SetActive(true);
				m_google_achievement.onClick	= OnClickGoogleAchievement;
			});
		} else {
			GooglePlayGameServiceUtil.SignOut();
			m_google_achievement.gameObject.SetActive(false);
		}
	}

	void OnClickGoogleAchievement(GameObject go)
	{
		GooglePlayGameServiceUtil.ShowAchievements();
	}

	void OnClickUserName(GameObject go)
	{
		UserNameInputWindow window = UserNameInputWindow.CreateAndOpen();
		window.eventFinished += () => {
			// 本体側のを変更すると色々まずいので操作ごまかしてる
			m_player_name.text = UserDataManager.Param.name;
			SingletonBase<UIPlayerParameter>.Instance.SetName();
			//名前を設定直したので、上書き
			IsChanagedUserName = true;
		};
	}
}
