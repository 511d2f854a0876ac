/*
 * Drives the gacha screen by creating one GachaExecutor shared by all tab pages, filling the
 * Premium, Free and Ticket pages from the initial pack list, and after each draw rebuilding pages
 * and running follow-up dialogs. Awake hides every page and, before the tutorial intro is done,
 * shows only the tutorial page wired to the premium direction player. Start loads the character
 * texture, builds the top bar and button handlers and plays a random voice line. The executor
 * calls back into OnGachaConnection with refreshed packs and into OnGachaDirection after a draw's
 * presentation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LinqWrapper;

public class GachaUI : MonoBehaviour
{
	public bool develop = false;
	
	public int id_bartender_chara = 11;
	
	[SerializeField] Transform m_gacha_top;
	public UITexture m_gacha_bg;
	[SerializeField] protected GachaPage_Premium m_gacha_premium;
	[SerializeField] protected GachaPage_Free m_gacha_free;
	[SerializeField] protected GachaPage_Ticket m_gacha_ticket;
	public GachaPage_Tutorial m_gacha_tutorial;
	[SerializeField] GachaDirectionPlayer_Premium m_gacha_dir_premium;
	[SerializeField] GachaDirectionPlayer_Free m_gacha_dir_free;
	protected GachaExecutor m_exec;
	public UIEventListener m_btn_scout;
	[SerializeField] UIEventListener m_btn_shop;
	[SerializeField] UITexture m_character;
	[SerializeField] protected Transform m_buttons;
	[SerializeField] Transform m_tab;
	[SerializeField] UIToggle m_premium_tab;
	[SerializeField] UIToggle m_free_tab;
	[SerializeField] UIToggle m_ticket_tab;
	[SerializeField] protected Transform m_spinner;
	[HideInInspector] public FullWindow bar_top;
	
	/// <summary>
	/// Set in Start and used again in OnDestroy to unload the loaded asset.
	/// </summary>
	string m_bartender_path;
	
	/// <summary>
	/// The Conditional attribute removes calls to this method where UNITY_EDITOR is undefined; it
	/// also needs Awake to have created m_exec.
	/// </summary>
	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	public void DevelopMode()
	{
		m_exec.is_debug = true;
	}

	#region Mono
	protected virtual void Awake()
	{
		// The executor is built first because the pages and both callbacks depend on it.
		m_exec = new GachaExecutor( m_gacha_dir_premium, m_gacha_dir_free );
		m_exec.SetConnectionEndEvent(this.OnGachaConnection);
		m_exec.SetDirectionEndEvent(this.OnGachaDirection);
		
		m_gacha_premium.gameObject.SetActive (false);
		m_gacha_tutorial.gameObject.SetActive (false);
		m_gacha_free.gameObject.SetActive (false);
		m_gacha_ticket.gameObject.SetActive (false);
		
		// No tab starts active; SetGachaList later selects the premium tab.
		m_premium_tab.startsActive = false;
		m_free_tab.startsActive = false;
		m_ticket_tab.startsActive = false;
		
		// In the tutorial the spinner hides; before the intro is done only the tutorial page
		// shows, and after it only the character is hidden.
		if(TutorialManager.IsTutorial)
		{
			// スピナー外し
			m_spinner.gameObject.SetActive( false );
			// チュートリアル中の場合
			if(!TutorialManager.IsIntroDone){
				m_buttons.gameObject.SetActive (false);
				m_tab.gameObject.SetActive (false);
				m_gacha_tutorial.gameObject.SetActive (true);
				m_gacha_tutorial.SetDirection( m_gacha_dir_premium );
			}
			else{
				m_character.gameObject.SetActive( false );
			}
		}
		// Pushed here and popped in OnDestroy, so the two calls always pair.
		StaticManager.Push ( this.gameObject );
	}
	
	void OnDestroy()
	{
		StaticManager.Pop ( this.gameObject );

		AssetBundleData.Unload (m_bartender_path, true);
	}

	IEnumerator Start()
	{
		m_bartender_path = HeroUtil.GetTexturePath(id_bartender_chara, CharacterData.CHARA_TEX_SIZE.L_SIZE,HeroAwakeningTypeDef.Normal);
		// The texture load is skipped in test mode, but the path is still set for the unload in
		// OnDestroy.
		if(!TestDefine.TEST_MODE)
		{
			StartCoroutine( LoadAndSetTexture(m_character, m_bartender_path) );
		}
		
		
		// 共通トップバー
		var go = UIManager.Create( "Assets/Resources/Prefabs/Interfaces/Common/common_full_window.prefab", m_gacha_top, "bar_top" );
		bar_top = go.GetComponent<FullWindow>();
		bar_top.BgVisible = false;
		bar_top.CloseButtonDelegate = OnClicked_BackScene;
		
		m_btn_scout.onClick = OnClicked_GoScout;
		m_btn_shop.onClick = OnClicked_Shop;

		// ローディングして来たので0.4秒待って再生
		if(!TutorialManager.IsTutorial)
		{
			yield return new WaitForSeconds ( 0.4f );

			// Integer Random.Range excludes the maximum, so rand is 0, 1 or 2 and picks one of
			// three clips.
			int rand = UnityEngine.Random.Range(0, 3);
			switch (rand) {
			case 0:
				SeManager.PlaySE ("VO_011_S01");
				break;
			case 1:
				SeManager.PlaySE ("VO_011_S02");
				break;
			case 2:
				SeManager.PlaySE ("VO_011_S03");
				break;
			}
		}
	}
	#endregion

	public virtual void SetGachaList(SvGachaPack[] gacha_list)
	{
		// Sorting first makes each page register its packs in priority order; tutorial-tab packs
		// and unlisted tab values are skipped.
		SortListByPriorityAndId (ref gacha_list);
		
		foreach(var pack in gacha_list) {
			switch( (GachaTabDef)pack.tab_type ) {
			case GachaTabDef.Premium:	m_gacha_premium.RegistGachaPack(pack, m_exec); break;
			case GachaTabDef.Free:		m_gacha_free.RegistGachaPack(pack, m_exec); break;
			case GachaTabDef.Ticket:	m_gacha_ticket.RegistGachaPack(pack, m_exec); break;
			case GachaTabDef.Tutorial:	break;
			}
		}
		// Badges are counted only after every page has registered its packs.
		m_gacha_ticket.CalcBadgeNum();
		m_gacha_free.CalcBadgeNum();
		m_spinner.gameObject.SetActive(false);
		
		m_premium_tab.value = true;
	}
	
	private void OnGachaConnection( SvGachaPack[] gacha_list )
	{
		// A null list leaves all pages and badges unchanged.
		if( gacha_list == null )
		{
			return;
		}
		
		// Only paid (with the box packs that share their page) and normal-type packs are rebuilt
		// here; ticket packs keep their old state and only their badge is refreshed.
		var packs_premium = Array.FindAll(gacha_list, i=>i.gacha_type == (int)GachaTypeDef.Premium || i.gacha_type == (int)GachaTypeDef.Box);
		var packs_free = Array.FindAll(gacha_list, i=>i.gacha_type == (int)GachaTypeDef.Normal);

		// RebuildGacha adds new packs in array order, so sorting sets the order in which new
		// contents are created.
		SortListByPriorityAndId(ref packs_premium);
		SortListByPriorityAndId(ref packs_free);
		
		m_gacha_premium.RebuildGacha(packs_premium, m_exec);
		m_gacha_free.RebuildGacha(packs_free, m_exec);
		
		m_gacha_free.CalcBadgeNum();
		m_gacha_ticket.CalcBadgeNum();
	}

	private void OnGachaDirection( GameGachaExecResponse res, SvGachaPack pack )
	{
		// Pooled user data is applied at once, even when res is null and the coroutine exits
		// straight away.
		UserDataManager.ApplyUserDataPool();
		StartCoroutine(OnGachaDirection_Coroutine(res, pack));
	}
	
	IEnumerator OnGachaDirection_Coroutine( GameGachaExecResponse res, SvGachaPack pack )
	{
		if( res == null ) { yield break; }
		
		// 自動リセット連絡
		var is_box_reset = !string.IsNullOrEmpty(res.auto_box_reset_msg) && pack.gacha_type == (int)GachaTypeDef.Box;
		// Only a box pack with a non-empty reset message waits here, until the reset dialog and
		// its lineup window have closed.
		if( is_box_reset )
		{
			yield return StartCoroutine(OpenBoxGachaAutoResetEvent(pack, res.packs, res.auto_box_reset_msg, res.auto_box_reset_detail));
		}
		
		//ダイアログ表示
		bool got_bonus = (res.got_bonus == 1);
		// Only a value of exactly 1 opens the bonus dialog; the loop waits until its reply clears
		// is_open.
		if(got_bonus)
		{
			bool is_open = true;
			DialogMessage.Open(
				DIALOG_KIND.GACHA_BONUS_DIALOG,
				(Action)null,
				rep => { is_open = false; }
			);
			while(is_open) yield return null;
		}
		// 指定のタイミングでダイアログを表示させます
		SingletonBase<DialogInsertionManager>.Instance.EvalInsertion( InsertionPlaceDef.AFTER_GACHA, new InsertionDialogType[1] );
		while(SingletonBase<DialogInsertionManager>.Instance.IsAnyDialogActive) yield return null;
		// The review check runs only after inserted dialogs close and only when the response
		// carries heroes.
		if( res.heroes != null ) {
			NoahReview(res.heroes);
		}
	}
	
	private IEnumerator OpenBoxGachaAutoResetEvent(SvGachaPack exec_pack, SvGachaPack[] recent_packs, string auto_box_reset_msg, string auto_box_reset_detail)
	{
		// Takes the executed pack and the pack its group_gacha_id names; sorting by ascending id
		// makes the lineup window open on the lower one, e.g. ids 14 and 12 give 12.
		var box_gacha_packs = Linq.ToList(Linq.Where(recent_packs, pack=>pack.id == exec_pack.id || pack.id == exec_pack.group_gacha_id));
		if( box_gacha_packs != null && Linq.Any(box_gacha_packs) ){
			box_gacha_packs.Sort((a,b)=>a.id-b.id);
			bool is_open = true;
			DialogMessage.Open(
				DialogBase.Type.Confirm
			,	auto_box_reset_msg
			,	string.Empty
			,	Localization.Get("DIALOG_BUTTON_OK")
			,	string.Empty
			,	(Action)null
			,	replay => {
					// The lineup window opens only after OK, and is_open clears when it closes, so
					// the coroutine waits for both.
					var window = GachaBoxLineupWindow.Create( Linq.First(box_gacha_packs), GachaBoxLineupWindow.Situation.RESET_AUTO, auto_box_reset_detail );
					window.m_window.ClosedDelegate = () => { is_open = false; };
				}
			,	NGUIText.Alignment.Left
			,	UIAnchor.Side.Center
			,	PANEL_TYPE.UI_DIALOG
			,	true );
			while(is_open) yield return null;
		}
	}
	
	private void NoahReview( SvUserHeroData[] heroes )
	{
		if(TutorialManager.IsTutorial) return; // チュートリアル中はNoah制御を行わない
		
		// 星５ガチャ終了時に一回の提示 
		int id = PlayerPrefs.GetInt( "NOAH_REVIEW_GACHA", 0 );
		// The stored flag makes this a one-time prompt: 0, the default when unset, allows it, and
		// it becomes 1 once a rarity-5-or-higher hero appears while the handler is enabled,
		// whether or not the review flag allowed a prompt.
		if( id == 0 )
		{
			var match_hero = Linq.Where(heroes, i=>5<=i.rarity);
			var star_5 = Linq.FirstOrDefault( match_hero );
			if( star_5 != null &&  NoahHandler.Instance && NoahHandler.Instance.enabled == true)
			{
				if (NoahUnity.Noah.Instance.GetReviewFlag())
				{
					NoahUnity.Noah.Instance.Review( "gacha" );
				}
				PlayerPrefs.SetInt( "NOAH_REVIEW_GACHA" , 1 );
			}
		}
	}
	
	private void SortListByPriorityAndId( ref SvGachaPack[] gacha_list )
	{
		// Higher priority comes first and ties go by ascending id, e.g. (priority 2, id 9)
		// precedes (1, 3), which precedes (1, 7).
		Array.Sort(gacha_list, (a, b) => {
			if(a.priority > b.priority) return -1;
			if(a.priority < b.priority) return 1;
			return a.id - b.id;
		});
	}
	
	private IEnumerator LoadAndSetTexture( UIWidget widet, string asset_path )
	{
		// Advances the loader one step per frame and assigns the texture only if the final Current
		// is non-null.
		var itr = AssetBundleManager.LoadAsset<Texture2D>(asset_path, true);
		while(itr.MoveNext()) yield return null;
		
		if( itr.Current!=null ) widet.mainTexture = itr.Current;
	}

	void OnClicked_BackScene(GameObject btn)
	{
		// Any pending lucky-wheel request is cleared before leaving the scene.
		if ( PelbeNex.WarPirates.LuckyWheelManager.instance)
		{
			PelbeNex.WarPirates.LuckyWheelManager.instance.ClearRequest();
		}
		SceneManager.BackScene(true, false);
	}
	
	void OnClicked_GoScout(GameObject btn)
	{
		SceneManager.ChangeScene(SceneUtil.GetSceneChangeParam(Scene.scout));
	}
	
	void OnClicked_Shop(GameObject btn)
	{
		ShopWindow.Open(null, (ShopWindow.Reply rep)=>{});
	}
	
	void SendMessageBack()
	{
		// During the tutorial, back opens the quit confirmation instead of leaving the scene.
		if (TutorialManager.IsTutorial)
		{
			ApplicationQuitConfirmDialog.Open();
		}
		else
		{
			OnClicked_BackScene(this.gameObject);
		}
	}
}
