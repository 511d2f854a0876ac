/*
 * Popup window listing ships or heroes to pick from. CreateTabMenu builds it inactive from a
 * prefab under a UI anchor; one of the Set...List methods then resets it, hands the callbacks to
 * its SelectTabMenuList, fills the list and plays the open tweens. Closing through the back
 * button, the wall collider or SendMessageBack runs the close callback, clears all callbacks,
 * plays the tweens in reverse and destroys the object when the first active one finishes. Awake
 * pushes the object on StaticManager and CloseAndDestroy pops it; s_select_tab_menu points at the
 * last one awoken.
 */
using UnityEngine;
using System;

public class SelectTabMenu : MonoBehaviour {
	// 直近で表示されたやつのポインタ
	public static SelectTabMenu s_select_tab_menu;

	// 戻るボタン
	[SerializeField] private UIEventListener m_back_button;
	[SerializeField] private GameObject	m_back_button_root;
	//リストの部分
	[SerializeField] private UIGrid		m_ui_grid;

	[SerializeField] private TweenPosition[] m_tween_pos;

	[SerializeField] public SelectTabMenuList m_list;

	//操作
	System.Action<GameObject> m_CloseButtonDelegate;
	
	public bool IsTweenPlaying {
		get {
			// True while any position tween is still enabled.
			foreach (var tween in m_tween_pos) {
				if (tween.enabled) {
					return true;
				}
			}
			return false;
		}
	}

	public static SelectTabMenu CreateTabMenu(GameObject parent, PANEL_TYPE panel = PANEL_TYPE.UI_MAIN) {

		var prefab = ResourceLoader.Load( "Assets/Resources/Prefabs/Interfaces/Common/select_tab_item.prefab" ) as GameObject;
		var instance = GameObject.Instantiate(prefab) as GameObject;

		Transform parent_panel = UIManager.GetAnchorTransform( panel, UIAnchor.Side.Center );

		instance.transform.parent = parent_panel;
		instance.transform.localScale = Vector3.one;

		// The parent is used only to name the instance.
		instance.name = parent.name + "_tab_menu";

		UIManager.Manage(instance, true);

		SelectTabMenu tab = instance.GetComponent<SelectTabMenu> ();

		// Returned inactive; each Set...List method activates it.
		instance.SetActive (false);
		
		return tab;
	}

	[SerializeField] private BoxCollider		m_wall_col;

	[SerializeField] private UISprite m_sort_button_bg;
	[SerializeField] private SortButton m_sort_button;
	private SortWorkHeroTablist m_sort_work;
	[SerializeField] private int m_bg_size_can_sort = 240;
	[SerializeField] private int m_bg_size_can_not_sort = 80;

	//背景
	public void SetDepth(UIWidget bg) {
		if (bg != null) {
			SetDepth (bg.depth);
		}
	}
	/// <summary>
	/// Adds to each widget's depth, so repeated calls stack.
	/// </summary>
	public void SetDepth(int depth) {
		foreach( var widget in m_widgets ){
			widget.depth += depth;
		}
	}

	UIWidget[] m_widgets;

	void Awake() {
		s_select_tab_menu = this;

		m_widgets = GetComponentsInChildren<UIWidget>();

		//スタックに積む. カメラにキー入力処理が通らない為PopUpKeyController参照
		StaticManager.Push(this.gameObject);
	}

	public System.Action<GameObject> CloseButtonDelegate
	{
		get { return m_CloseButtonDelegate; } set { m_CloseButtonDelegate = value; }
	}
	void SetActiveCloseButotn( bool is_active ) {
		m_back_button.gameObject.SetActive (is_active);
		if (is_active) {
			// onClick is replaced, not added to, so reopening does not register the handler twice.
			m_back_button.onClick = OnClickClose;
		}
	}

	//共通初期化
	void Init() {
		SetActiveCloseButotn (true);
		m_sort_button.gameObject.SetActive (false);
		SetBgDimension (false);
	}

	//デリゲートのまとめ初期化部分
	void SetDelegate(
		System.Action<SelectTabItemPart> selectItem	= null,
		System.Action<SelectTabItemPart> selectInfo	= null,
		System.Action<GameObject>  close			= null,
		System.Action<SelectTabItemPart, Vector2> dragOut	= null
	){
		// Null arguments keep whatever was set before; InitDelegate clears all four.
		if (selectItem != null) {
			m_list.SelectItem		= selectItem;
		}
		if (selectInfo != null) {
			m_list.SelectInfo		= selectInfo;
		}
		if (close != null) {
			CloseButtonDelegate	= close;
		}
		if (dragOut != null) {
			m_list.DragOutItem = dragOut;
		}
	}
	//デリゲートのまとめ初期化部分
	public void InitDelegate(){
		if (m_list != null) {
			m_list.SelectItem = null;
			m_list.SelectInfo = null;
			m_list.DragOutItem = null;
		}
		CloseButtonDelegate = null;
	}
	

	//船リスト表示
	public void SetShipList(
		System.Action<SelectTabItemPart> selectItem	= null,
		System.Action<SelectTabItemPart> selectInfo	= null,
		System.Action<GameObject>  close			= null,
		System.Action<SelectTabItemPart, Vector2> dragOut	= null
	){
		Init();
		SetDelegate(selectItem, selectInfo, close, dragOut);
		gameObject.SetActive (true);
		m_list.SetShipList ();
		OpenAnim ();
	}
	//母港にいた時用のリスト表示
	public void SetShipListInHomePort(
		long						user_ship_id,
		System.Action<SelectTabItemPart> selectItem	= null,
		System.Action<SelectTabItemPart> selectInfo	= null,
		System.Action<GameObject>  close			= null,
		System.Action<SelectTabItemPart, Vector2> dragOut	= null
	){
		Init();
		SetDelegate(selectItem, selectInfo, close, dragOut);
		gameObject.SetActive (true);
		m_list.SetShipList (user_ship_id, false, true);
		SetWall (true);
		OpenAnim ();
	}
	//旗艦以外の戦艦リスト表示
	public void SetOnBoardHeroList(
		long						user_ship_id,
		System.Action<SelectTabItemPart> selectItem	= null,
		System.Action<SelectTabItemPart> selectInfo	= null,
		System.Action<GameObject>  close			= null,
		System.Action<SelectTabItemPart, Vector2> dragOut	= null
	){
		Init();
		SetDelegate(selectItem, selectInfo, close, dragOut);
		// The tweens are turned off before activation; OpenAnim enables them again and plays them
		// forward.
		foreach (var tween in m_tween_pos) {
			tween.enabled = false;
		}
		gameObject.SetActive (true);
		SetBgDimension (true);
		m_list.SetOnboardHeroList (user_ship_id);
		SetSortHero();
		SetWall (true);
		OpenAnim ();
	}

	/// <summary>
	/// For use inside a select callback: a rental entry shows an instant message and returns true
	/// so the caller can refuse it.
	/// </summary>
	public static bool IsUnableSelectRentalHero( SelectTabItemPart item_part ) {
		if(item_part.m_tab_item_data.IsRental()) {
			SingletonBase<UIInstantMessage>.Instance.Add (Localization.Get ("RENTAL_UNABLE_SELECT_REASON"));
			return true;
		}
		return false;
	}

	//指定した英雄だけがリストに乗らない処理
	public void SetCrewSettingHeroList(
		long						now_user_hero_id,
		System.Action<SelectTabItemPart> selectItem	= null,
		System.Action<SelectTabItemPart> selectInfo	= null,
		System.Action<GameObject>  close			= null,
		System.Action<SelectTabItemPart, Vector2> dragOut	= null,
		bool unable_select_rental = false
	){
		Init();
		SetDelegate(selectItem, selectInfo, close, dragOut);
		foreach (var tween in m_tween_pos) {
			tween.enabled = false;
		}
		gameObject.SetActive (true);
		SetBgDimension (true);
		m_list.SetupHeroList (now_user_hero_id, unable_select_rental);
		SetSortHero ();
		SetWall (true);
		OpenAnim ();
	}

	void SetSortHero() {
		m_sort_button.gameObject.SetActive (true);
		m_sort_button.CreateSortList (
			m_list.OnSortChange,
			System.Enum.GetNames( typeof( SortListHero.HeroSortCondition ) )
		);
		// Sort rows use the wider background, 240 by default against 80 without sorting.
		SetBgDimension (true);
	}

	void SetBgDimension(bool sort) {
		if (sort) {
			m_sort_button_bg.width = m_bg_size_can_sort;
		} else {
			m_sort_button_bg.width = m_bg_size_can_not_sort;
		}
	}

	void SetWall( bool active ) {
		if (active) {
			// A large collider behind the window; a tap on it closes the menu like the back
			// button. A false argument changes nothing.
			m_wall_col.size = new Vector3 (1800, 1200);
			UIEventListener.Get(m_wall_col.gameObject).onClick = OnWall;
		}
	}

	void OnClickClose(GameObject go) { 

		// The close callback runs before the cancel sound and before the callbacks are cleared.
		if( m_CloseButtonDelegate != null )
		{
			m_CloseButtonDelegate( go );
		}
		SeManager.PlayCancel();
		CloseAndDestroy();
	}

	void OnWall(GameObject go) {
		OnClickClose (go);
	}

	public void CloseAndDestroy() {
		InitDelegate ();
		// Only the first tween on an active object gets OnFinishCloseAnim, so the destroy is
		// requested once.
		bool is_delegate = true;
		foreach (var tween in m_tween_pos) {
			tween.enabled = true;
			tween.PlayReverse ();
			if (is_delegate && tween.gameObject.activeSelf) {
				tween.AddOnFinished (new EventDelegate (OnFinishCloseAnim));
				is_delegate = false;
			}
		}
		// Popped at once, before the close animation ends.
		StaticManager.Pop(this.gameObject);
	}

	void OnFinishCloseAnim() {
		UIManager.DestroyUIObject( this.gameObject );
	}

	public void OpenAnim() {
		SeManager.PlayOpenWindow();
		foreach (var tween in m_tween_pos) {
			tween.enabled = true;
			tween.PlayForward ();
		}
	}

	void SendMessageBack() {
		// During the tutorial, back opens the quit confirmation instead of closing the menu.
		if (TutorialManager.IsTutorial) {
			ApplicationQuitConfirmDialog.Open ();
		} else {
			OnClickClose (this.gameObject);
		}
	}
}
