//============================================================
//ｒ英雄一覧画面のスクロールバー、英雄アイコン管理
//============================================================

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ひろちゃんのアイコンを管理するやつ。
/// </summary>
/// 
public class HeroList : MonoBehaviour {
	/// <summary>
	/// Selection state for the list. m_heros is the list being chosen from, and m_selected_heros
	/// keeps chosen entries in click order, each entry's SelectedNum being its 1-based position. An
	/// m_select_max of 0 turns selection off.
	/// </summary>
	[System.Serializable]
	public class SelectOption {
		public System.Action eventAccept;

		[HideInInspector]
		public List<HeroListIcon> m_heros;
		[HideInInspector]
		public List<HeroListIcon> m_selected_heros;

		private Vector3 m_btn_center;

		private int m_select_max;

		public enum Filter {
			None,
			Lock,
		}

		// 数の同期は無し。１か複数を一度に変更
		public void OnAwake() {
			m_heros = new List<HeroListIcon>();
			m_selected_heros = new List<HeroListIcon>();
		}

		public void Initialize() {
			m_heros.Clear();
		}

		/// <summary>
		/// The list is shared by reference, so HeroList's in-place sorting also reorders it. A
		/// maximum of 1 gives single markers, and any other value gives multi markers.
		/// </summary>
		public void SetSelectOpt(List<HeroListIcon> heros, int select_max) {
			m_heros = heros;
			m_select_max = select_max;
			if(select_max == 1) {
				foreach(var hero in m_heros) {
					hero.SelectMode = HeroIcon.Marker.Single;
				}
			}
			else {
				foreach(var hero in m_heros) {
					hero.SelectMode = HeroIcon.Marker.Multi;
				}
			}
		}

		public void OnClearClicked(GameObject go) {
			// クリアボタンを押したら
			SeManager.PlayCancel();
			// Each selected entry's number is reset to 0 before the list is emptied, so visible
			// icons lose their marks.
			foreach(var hero in m_selected_heros) {
				hero.SelectedNum = 0;
			}
			m_selected_heros.Clear();
		}

		public void OnOkClicked(GameObject go) {
			// The sound and the accept callback only run when a callback is set.
			if(eventAccept != null) {
				SeManager.PlaySelect();
				eventAccept();
			}
		}

		public void OnIconClicked(HeroIcon icon) {
			// The clicked icon is matched to its entry by user_hero_id.
			var hero = m_heros.Find(a => a.UserData.user_hero_id == icon.UserData.user_hero_id);
			OnIconClicked(hero);
		}

		// あいこんをおした(選択したとは限らないわね)
		public void OnIconClicked(HeroListIcon hero) {
			if(m_select_max == 0) {
				return;
			}
			// Clicking an entry that is already selected changes nothing. When the selection is
			// full, the most recently added entry is dropped and the new one appended, numbered by
			// the new count. For example, with a maximum of 3 and A, B, C selected, clicking D
			// clears C and gives D number 3. With a maximum of 1, each click simply replaces the
			// single choice.
			if(hero.SelectedNum > 0) {
				// 選択済みなら何もしない
			}
			else {
				if(m_selected_heros.Count >= m_select_max) {
					// 一番上を削る
					var last_hero = m_selected_heros[m_selected_heros.Count - 1];
					last_hero.SelectedNum = 0;
					m_selected_heros.RemoveAt(m_selected_heros.Count - 1);
				}
				m_selected_heros.Add(hero);
				hero.SelectedNum = m_selected_heros.Count;
			}
		}
	}

	[SerializeField]
	private SelectOption m_select_opt;

	[SerializeField]
	private UIDynamicContent m_dynamic_scroll;		// ダイナミックスクロール
	[SerializeField]
	private SortButton m_sort_button;				// ソートボタン
	[SerializeField]
	private UILabel m_hero_count;					// 英雄の所持数表示用
	[SerializeField]
	private GameObject m_select_frame;				// 選択枠

	[SerializeField]
	private GameObject m_select_Tutorial;			// 新チュートリアル用選択枠
	[SerializeField]
	private UILabel m_select_Tutorial_text;			// 新チュートリアル用テキスト

	public List<HeroListIcon> ListingIcons { get {
		return m_heros;
	} }

	public SelectOption SelectOpt { get {
			return m_select_opt;
	} }

	public GameObject SelectFrame {
		get {
			return m_select_frame;
		}
	}

	public GameObject TutorialSelectFrame {
		get {
			return m_select_Tutorial;
		}
	}

	//新チュートリアル用テキスト
	public void SetTutorialText(string text) {
		m_select_Tutorial_text.text = text;
	}

	private List<HeroListIcon> m_heros;

	private SortListHero m_sort_list;	// 並び替え

	/// <summary>
	/// One row of the list: owned hero data plus selection state, which persists while the row is
	/// off-screen. icon holds the pooled HeroIcon only while the row is scrolled into view and is
	/// null otherwise.
	/// </summary>
	public class HeroListIcon {
		public System.Action<HeroListIcon> eventClicked;
		public SvUserHeroData UserData;
		public HeroIcon icon;

		//marker と selected num はちゃんと呼ぶこと。
		HeroIcon.Marker _select_mode; // marker をクリック判定の意味で使うやついます（SlotInHeroList 参照）
		int _selected_num;

		public bool IsAwoken {
			get {
				return this.UserData != null && HeroUtil.IsAwoken(this.UserData.hero_id);	// 覚醒されました
			}
		}

		public HeroIcon.Marker SelectMode {
			get {
				return _select_mode;
			}
			// The setters store the value and forward it to the icon only when one is bound, and
			// ScrollInEvent copies the stored values onto a newly bound icon.
			set {
				_select_mode = value;
				if (icon == null) return;
				icon.SelectMode = _select_mode;
			}
		}
		public int SelectedNum
		{
			get { return _selected_num; }
			set
			{
				_selected_num = value;
				if (icon == null) return;
				icon.SelectedNum = _selected_num;
			}
		}
	}

	private void Awake() {
		m_select_opt.OnAwake();
		Initialize();
	}

	public void Initialize() {
		m_select_opt.Initialize();
		m_sort_condition = -1;
	}

	int m_sort_condition = -1;	// ソート状態

	private System.Action<HeroIcon> IconClicked;


	// ひろちゃん一覧再構築
	public void Setup(System.Action<HeroIcon> icon_clicked = null) {
		// Setup clears the selection option's list, builds a fresh sort object and a fresh entry
		// list from the owned heroes, then restores single selection and rebuilds the sort button.
		Initialize();

		m_sort_list = new SortListHero();

		// A null argument keeps the callback from an earlier Setup.
		if (icon_clicked != null) {
			IconClicked = icon_clicked;
		}

		// 所持数設定
		SetHeroCount();

		// 英雄管理クラス初期化
		ListHero();

		// 英雄選択を初期化
		m_select_opt.SetSelectOpt(m_heros, 1);	//何体選ぶか

		m_sort_button.CreateSortList(
			onSortChange,
			System.Enum.GetNames(typeof(SortListHero.HeroSortCondition)),
			-1
		);
	}

	/// <summary>
	/// Rebuilds entries from current user data while keeping the last sort condition.
	/// </summary>
	public void Reset() {
		// 所持数設定
		SetHeroCount();
		ListHero();
		m_select_opt.SetSelectOpt(m_heros, 1);
		Sort(m_sort_condition);
	}

	/// <summary>
	/// Returns the first entry in sorted order that currently has a bound icon, that is the first
	/// visible one, or null when none is bound.
	/// </summary>
	public HeroList.HeroListIcon GetFirstHero() {
		foreach(var hero in m_heros) {
			if (hero.icon != null) {
				return hero;
			}
		}
		return null;
	}

	/// <summary>
	/// Each owned hero gets a new entry with no selection, and the entries are sorted with the
	/// current condition before the dynamic scroll is sized to their count.
	/// </summary>
	private void ListHero() {
		m_heros = new List<HeroListIcon>();

		foreach(var hero in UserDataManager.Heroes.Values)
		{
			var hero_icon = new HeroListIcon();
			hero_icon.UserData = hero;
			hero_icon.eventClicked = OnHeroClicked;
			m_heros.Add(hero_icon);
		}

		// とりあえず一回ソート呼んじゃいます。
		Sort(m_sort_condition);

		// 仮想配置設定
		m_dynamic_scroll.Initialize(m_heros.Count, ScrollInEvent, ScrollOutEvent);
	}

	/// <summary>
	/// スクロール内に入ってきたときに呼ばれる
	/// 仮想配置のコールバック。
	/// </summary>
	/// <param name="index">添え字こちらで管理する配列のインデックス番号</param>
	/// <param name="parent">親</param>
	private void ScrollInEvent(int index, Transform parent) {
		// The entry is unbound first, so it stays unbound if the slot carries no HeroIcon.
		m_heros[index].icon = null;
		// スクロール内に入った。
		if(parent.childCount > 0) {
			var obj = parent.GetComponent<HeroIcon>();
			if(obj != null) {
				obj.RentalVisible = true;
				// Turning the object off and on runs the icon's disable and enable handlers before
				// it is filled with this hero's data.
				obj.gameObject.SetActive(false);
				obj.gameObject.SetActive(true);
				obj.SetHero(m_heros[index].UserData, m_heros[index].IsAwoken, HeroUtil.GetEventSpecialPoint(m_heros[index].UserData.hero_id), HeroUtil.GetEventSpecialExp(m_heros[index].UserData.hero_id), true); // 設定
				obj.SelectMode = m_heros[index].SelectMode;
				obj.SelectedNum = m_heros[index].SelectedNum;
				obj.eventClicked = OnIconClicked;
				m_heros[index].icon = obj;
			}
		}
	}

	/// <summary>
	/// スクロール外に出たとき呼ばれる。
	/// </summary>
	/// <param name="index">添え字</param>
	/// <param name="parent">親</param>
	private void ScrollOutEvent(int index, Transform parent) {
		// Unbinding stops the entry's setters from writing into a slot object that may be reused
		// for another hero.
		m_heros[index].icon = null;
	}

	private void SetHeroCount() {	// 所持数設定
		var format = Localization.Get("HERO_LIST_HERO_COUNT");
		// Shows owned heroes against the user's hero maximum, for example 45 of 100.
		m_hero_count.text = string.Format(format, UserDataManager.Heroes.Count, UserDataManager.Param.hero_max);
	}

	// このイベントはソートされたら飛んでくる。
	private void onSortChange(int i) {
		// A re-sort only happens when the chosen condition differs from the current one.
		if (m_sort_condition != i) {
			Sort(i);
		}
	}

	/// <summary>
	/// Stores the condition, sorts entries in place so the selection option's shared list follows
	/// the new order, then resets the dynamic scroll so visible slots rebind to entries at their
	/// new indexes.
	/// </summary>
	private void Sort(int sort_condition) {
		m_sort_condition = sort_condition;
		// ソート条件変更
		m_sort_list.SortContidition(sort_condition);


		// 比較関数を引き渡してソート
		m_heros.Sort(
			(HeroListIcon a, HeroListIcon b) => {
				return m_sort_list.CompareFunc(a.UserData, b.UserData);
			}
		);

		// データを入れ替えたので、再度リセット
		m_dynamic_scroll.Reset(m_heros.Count);
	}


	/// <summary>
	/// アイコンが押されたときに呼ばれるコールバック
	/// </summary>
	/// <param name="icon_base"></param>
	private void OnIconClicked(IconBase icon_base) {
		// Clicked イベントから飛んできたのをキャストして
		// 選択中リストから、クリックされた英雄を探し
		// その英雄のクリックイベント（OnHeroClick）を呼ぶ
		HeroIcon hero_icon = (HeroIcon)icon_base;
		// The cast above expects a HeroIcon and throws for any other IconBase. The matching entry
		// is found by user_hero_id, and its own click event is raised.
		var hero = m_heros.Find(
			(a) => {
				return a.UserData.user_hero_id == hero_icon.UserData.user_hero_id;
			}
		);
		if (hero != null && hero.eventClicked != null) {
			hero.eventClicked(hero);
		}
	}

	/// <summary>
	/// During the two treat-crew tutorial steps every click is forwarded, even one on the hero
	/// already selected.
	/// </summary>
	private void OnHeroClicked(HeroListIcon hero) {
		// チュートリアル時はスキに押下できるようにする。
		if(TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_TreatCrew) || TutorialManager.IsIngameTutorialPlaying(TutorialIngameDef.SIM_TreatCrew2)) {
			
				SeManager.PlaySelect();
				if (IconClicked != null && hero.icon != null) {
					IconClicked(hero.icon);
				}
			
			return;
		}

		// Otherwise a click reaches the callback only when the hero is not yet selected. In both
		// cases a bound icon and a set callback are required.
		if (hero.SelectedNum == 0) {
			SeManager.PlaySelect();
			if (IconClicked != null && hero.icon != null) {
				IconClicked(hero.icon);
			}
		}
	}
}
