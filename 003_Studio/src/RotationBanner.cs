// ローテーションバナーコントローラ.
public class RotationBanner : UnityEngine.MonoBehaviour
{
	// 汎用テクスチャ.
	[UnityEngine.SerializeField]
	protected UITexture m_texture;
	// バナー切り替えに使用するテクスチャ.
	[UnityEngine.SerializeField]
	protected UITexture m_texture_tmp;
	// バナー切り替えに使用するゲームオブジェクト.
	[UnityEngine.SerializeField]
	protected UnityEngine.GameObject m_tmp_object;
	// テクスチャ切り替えに使用するアニメーション.
	[UnityEngine.SerializeField]
	protected UnityEngine.Animation m_animation;
	// クリックイベント受取用.
	[UnityEngine.SerializeField]
	protected UIEventListener m_event;
	// クリックイベント受取用.
	[UnityEngine.SerializeField]
	protected UnityEngine.BoxCollider m_collider;

	// 表示するバナー情報リスト.
	private SvRotationBanner[] m_banner_list;
	// 自動でバナーを切り替えるタイマー.
	private float m_timer;
	// 現在表示しているインデックス.
	private int m_index;
	// 画像取得用WWW.
	private UnityEngine.WWW m_www;
	// 一時停止中か否か.
	private bool m_pause;
	// 取得したバナー画像のキャッシュ.
	private UnityEngine.Texture2D[] m_textures;
	// ステートマシン実行用.
	private Procedure m_proc = new Procedure();

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Start()
	{
		// バナー情報を取得
		m_banner_list = BaseDataManager.GetRotationBanner(1).ToArray();
		// バナーが存在しない場合はコントローラごと非アクティブ化する
		if (m_banner_list == null || m_banner_list.Length == 0)
		{
			// With no banners the whole controller is switched off, so Update never drives the
			// state machine.
			gameObject.SetActive(false);
			return;
		}

		// 取得したバナー画像格納先の配列を確保する
		m_textures = new UnityEngine.Texture2D[m_banner_list.Length];
		// バナー切り替えに使用するオブジェクトを非表示にする
		m_tmp_object.SetActive(false);

		// ボタン押下用のコールバックを登録
		m_event.onPress = OnPressBanner;
		// A press pauses rotation and a click opens the current banner's link.
		m_event.onClick = OnClickBanner;

		// ステートマシンを初期化
		m_proc.Func = GetBanner;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update()
	{
		// Runs whichever step m_proc holds; each step hands off by assigning the next step to
		// Func.
		m_proc.Execute();
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	void OnDestroy()
	{
		// 取得したバナー画像をクリーンアップ
		if (m_textures != null)
		{
			foreach (var r in m_textures)
			{
				if (r != null) UnityEngine.Object.Destroy(r);
			}
		}
	}

	/// <summary>
	/// バナーを取得
	/// </summary>
	private void GetBanner()
	{
		// 表示期限外のバナーはスキップ
		if ((m_banner_list[m_index].start_time != 0 &&
			TimeUtil.Now < TimeUtil.GetDateTime(m_banner_list[m_index].start_time)) ||
			(m_banner_list[m_index].end_time != 0 &&
			TimeUtil.GetDateTime(m_banner_list[m_index].end_time) < TimeUtil.Now))
		{
			// Banners outside their start/end window are skipped by presetting the timer to the
			// banner's own display time. WaitTimer then moves on at its first unpaused frame. A
			// time of 0 means no limit on that side.
			m_timer = m_banner_list[m_index].timer;
			m_proc.Func = WaitTimer;
			return;
		}

		// バナーをタップ不可に
		m_collider.enabled = false;

		// Downloaded textures are cached per index, so a banner that loaded once is shown again
		// without another request.
		if (m_textures[m_index] == null)
		{
			// 未取得の場合サーバーから取得
			m_www = new UnityEngine.WWW(NetworkContext.bannerAssetURL + m_banner_list[m_index].banner_file_name + ".png");
			// Taps stay disabled from here until WaitAnimation finishes.
			m_proc.Func = WaitBanner;
		}
		else
		{
			// 取得済みならそのまま表示
			m_proc.Func = SetBanner;
		}
	}

	/// <summary>
	/// バナー取得待機
	/// </summary>
	private void WaitBanner()
	{
		// 通信完了を待つ
		if (!m_www.isDone) return;

		// エラーの場合はスキップ
		if (m_www.error == null)
		{
			// The loaded texture is kept in the cache and destroyed in OnDestroy.
			m_textures[m_index] = m_www.textureNonReadable;
			m_www.Dispose();
			m_proc.Func = SetBanner;
		}
		else
		{
			// On a failed download the cache slot stays empty and the transition runs with no
			// texture.
			SetBanner();
			m_timer = 0;
		}
	}

	/// <summary>
	/// バナー切り替え
	/// </summary>
	private void SetBanner()
	{
		// 切替用オブジェクトにバナー画像を設定
		m_texture_tmp.mainTexture = m_textures[m_index];
		// 切替用オブジェクトを表示
		m_tmp_object.SetActive(true);

		// 切り替えアニメーション再生
		m_animation[m_animation.clip.name].time = 0;
		// The clip is rewound first so each transition plays from its beginning.
		m_animation.Play();

		m_proc.Func = WaitAnimation;
	}

	/// <summary>
	/// アニメーション完了待ち
	/// </summary>
	private void WaitAnimation()
	{
		// アニメーション完了待ち
		if (m_animation.isPlaying) return;

		// 次回使っても変わらないように通常のオブジェクトも書き換えておく
		m_texture.mainTexture = m_texture_tmp.mainTexture;
		// 不要になった切替用オブジェクトを非表示にする
		m_tmp_object.SetActive(false);
		// Display time starts counting only after the transition ends.
		m_timer = 0;

		// クリック可能にする
		m_collider.enabled = true;

		m_proc.Func = WaitTimer;
	}

	/// <summary>
	/// 表示待機
	/// </summary>
	private void WaitTimer()
	{
		// 一時停止中は何もしない
		if (m_pause) return;

		// 表示時間に達したとき次のバナーに切り替え
		m_timer += UnityEngine.Time.deltaTime;
		if (m_timer > m_banner_list[m_index].timer)
		{
			++m_index;
			// Wraps to the first banner: with 3 banners, index 2 becomes 3 % 3 = 0.
			m_index %= m_banner_list.Length;

			m_proc.Func = GetBanner;
		}
	}

	/// <summary>
	/// バナー長押し処理
	/// </summary>
	private void OnPressBanner(UnityEngine.GameObject go, bool b)
	{
		// Holding the banner freezes the timer until it is released.
		m_pause = b;
	}

	/// <summary>
	/// バナークリック
	/// </summary>
	private void OnClickBanner(UnityEngine.GameObject go)
	{
		// URLを開く
		InfoWindow.Open(null, NetworkContext.bannerWebURL + m_banner_list[m_index].action_url);
	}
}
