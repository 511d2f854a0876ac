/*
 * Full-screen hero detail window held as one static instance. It opens either for an owned hero by
 * user hero id or for a catalog entry by hero id, awakening, job level, level and rarity. Create
 * builds the window object and its HeroInfoContent. The Main, Param, Attachment and
 * SelectedUserHeroID accessors all read through that content, so CreateContent must have run
 * first. Closing submits any favorite change and fires the static catalog callback, and once
 * closed the model preview is destroyed.
 */
using UnityEngine;

/// <summary>
/// 汎用的な英雄情報ウィンドウ;
/// PlayScene及びヒーロー一覧で開く
/// </summary>
public class HeroInfoWindow : FullWindowBase
{
	private HeroInfoContent m_hero_info_content;
	private bool m_set_depth;

	private static HeroInfoWindow instance;

	public static HeroInfoWindow Instance {
		get {
			return instance;
		}
	}

	public static System.Action s_eventClose;					// 図鑑側に通知を飛ばすコールバック

	public HeroInfoContent Content {
		get {
			return m_hero_info_content;
		}
	}

	public HeroInfoMainPart Main {
		get {
			return Content.Main;
		}
	}

	public HeroInfoParameterPart Param {
		get {
			return Content.Param;
		}
	}

	public HeroInfoAttachmentPart Attachment {
		get {
			return Content.Attachment;
		}
	}


	public long SelectedUserHeroID { get {
			return Content.SelectedUserHeroID;
	} }

	public System.Action<bool> mArrowButtonDelegate;
	public System.Action<long> mLockButtonDelegate;

	protected override void Awake() {
		base.Awake();
		// The first window to wake becomes the instance, and any later one destroys its own
		// GameObject.
		if (instance == null) {
			instance = this;
		} else {
			Destroy(gameObject);
		}
	}

	protected override void OnDestroy() {
		// Only the registered instance clears the static state, so destroying a duplicate leaves
		// the live window's callback in place.
		if (instance == this) {
			s_eventClose = null;
			instance = null;
		}
		base.OnDestroy();
	}

	// お気に入り変更ウィンドウの特殊処理
	protected override void OnClose() {
		// お気に入りを変更していたならば送信する
		Content.FavoriteHerorequest(null);

		// 図鑑専用のコールバックを呼び出す
		if (s_eventClose != null) {
			s_eventClose();
		}
		// ここで通常の OnClose() 終了処理を呼び出す
		base.OnClose();
	}

	protected override void OnClosed() {
		Param.DestroyModelPreview();
		base.OnClosed();
	}

	// プレハブからウィンドウ作成（図鑑に飛ばす処理用）
	public static HeroInfoWindow Create() {
		GameObject window_object = new GameObject(typeof(HeroInfoWindow).ToString());
		window_object.AddComponent<HeroInfoWindow>();
		HeroInfoWindow window = (HeroInfoWindow)CreateFullWindow(window_object, PANEL_TYPE.UI_DIALOG);
		window.CreateContent(window_object.transform);
		return window;
	}

	// コンテントを作る。
	public void CreateContent(Transform parent) {
		if (m_hero_info_content == null) {		// 作成済みなら作らない
			m_hero_info_content = HeroInfoContent.Create(parent);
		}
	}
	// プレイシーンから来る時用
	public void OpenWindow(long user_hero_id, System.Action close = null) {
		// Both open paths activate the window, set its depth once, set delegates and open it
		// before filling the content, and each call adds the given callback to ClosedDelegate.
		SetActiveFullWindow(true);
		SetDepth();
		SetDelegate();
		Open();
		Content.Setup(user_hero_id, true, false, false, null);
		if(close != null) {
			ClosedDelegate += close;
		}
	}

	// 図鑑から飛ばす用
	public void OpenWindow(int hero_id, bool is_awaken, int job_level, int level = 1, int rarity = -1, System.Action closed = null,bool start_voice = true) {
		SetActiveFullWindow(true);
		SetDepth();
		SetDelegate();
		Open();
		Content.Setup(hero_id, is_awaken, job_level, level, rarity, closed,start_voice);

		if (closed != null) {
			ClosedDelegate += closed;
		}
	}

	private void SetDepth() {
		// Depth is set against the full window background only on the first open.
		if (!m_set_depth) {
			SetDepth(gameObject, m_full_window.m_bg);
			m_set_depth = true;
		}
	} 

	// コンテナを更新する。
	public void Reset(long user_hero_id, bool start_voice = true) {
		m_hero_info_content.Reset(user_hero_id, true);
	}

	private void SendMessageBack() {
		// チュートリアルならアプリ終了ダイアログを表示（Ver4.6以前の動作と同じ）
		if (TutorialManager.IsTutorial) {
			ApplicationQuitConfirmDialog.Open();
		} else {
			// Outside the tutorial, the back action invokes the close button's own click handler
			// so the usual close path runs.
			m_full_window.m_close_button.onClick.Invoke(m_full_window.m_close_button.gameObject);
		}
	}
}
