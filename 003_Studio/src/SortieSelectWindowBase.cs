/*
 * Wraps a content prefab in a shared sortie selection window frame and drives its open and close
 * transitions through the WindowSystem states. Create instantiates the cached frame prefab,
 * SetContent moves the content inside the frame's window sprite, and the frame is registered with
 * UIManager. A transition uses the legacy Animation clip found in the children or, if there is
 * none, the UIPlayTween on the frame, and in both cases an alpha fade on the wall sprite runs too.
 * Opening, Closing and OnClickClose hold back the base class until all of these have finished.
 * Scene meshes are hidden once the window is open and restored on close.
 */
using UnityEngine;

/// <summary>
/// 出撃選択ダイアログスクリーン基底.
/// </summary>
public class SortieSelectWindowBase : WindowSystem
{
	/// <summary>
	/// 出現時アニメーション名.
	/// </summary>
	private const string DEFAULT_ANIMATION_NAME = "SortieWindowOpen";

	/// <summary>
	/// 壁背景テクスチャ名.
	/// </summary>
	private const string WALL_SPRITE_NAME = "common_part_bg";

	/// <summary>
	/// 画面プレファブ.
	/// </summary>
	private static Object s_prefab = null;

	/// <summary>
	/// 開く時再生するアニメーション名.
	/// </summary>
	[SerializeField]
	protected string m_AnimationName = null;

	/// <summary>
	/// ウィンドウ用スプライト.
	/// </summary>
	[SerializeField]
	protected UISprite m_WindowSprite = null;

	/// <summary>
	/// 壁用スプライト.
	/// </summary>
	[SerializeField]
	protected UISprite m_WallSprite = null;

	/// <summary>
	/// 閉じるためのコライダーボタン.
	/// </summary>
	[SerializeField]
	protected Collider m_ColliderButton = null;

	/// <summary>
	/// ウィンドウに含めるコンテンツ.
	/// </summary>
	[SerializeField]
	protected GameObject m_Contents = null;

	/// <summary>
	/// アニメーションコンポーネント.
	/// </summary>
	protected Animation m_Anim = null;

	/// <summary>
	/// アニメーションの状態.
	/// </summary>
	protected AnimationState m_AnimState = null;

	/// <summary>
	/// トゥウィーンコンポーネント.
	/// </summary>
	protected UIPlayTween m_Tween = null;

	/// <summary>
	/// トゥウィーン再生中かどうか.
	/// </summary>
	protected bool m_TweenPlaying = false;

	/// <summary>
	/// 壁アニメ用トゥウィーンコンポーネント.
	/// </summary>
	protected UITweener m_WallAnim = null;

	/// <summary>
	/// 壁アニメ再生中かどうか.
	/// </summary>
	protected bool m_WallAnimPlaying = false;

	/// <summary>
	/// 3Dモデルリスト.
	/// </summary>
	private MeshRenderer[] models;

	/// <summary>
	/// ウィンドウ用スプライト.
	/// </summary>
	public UISprite WindowSprite
	{
		get { return this.m_WindowSprite; }
	}

	/// <summary>
	/// 閉じるボタンが有効かどうか.
	/// </summary>
	public bool EnableCloseButton
	{
		get
		{
			return this.m_ColliderButton.gameObject.activeSelf;
		}
		set
		{
			this.m_ColliderButton.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// Awake
	/// </summary>
	protected override void Awake()
	{
		// An empty name falls back to the default clip name, so the clip lookup below always has a
		// name to use.
		if (string.IsNullOrEmpty(this.m_AnimationName) == true)
		{
			this.m_AnimationName = DEFAULT_ANIMATION_NAME;
		}

		// The wall sprite must carry a TweenAlpha. Its finish callback clears m_WallAnimPlaying,
		// and the transition states wait on that flag.
		this.m_WallAnim = this.m_WallSprite.gameObject.GetComponent<TweenAlpha>();
		this.m_WallAnim.onFinished.Add((new EventDelegate(this.OnWallTweenFinished)));
		this.m_TweenPlaying = false;
		this.m_WallAnimPlaying = false;

		this.m_Anim = this.GetComponentInChildren<Animation>();
		if (this.m_Anim != null)
		{
			// アニメーション取得.
			this.m_AnimState = this.m_Anim[this.m_AnimationName];

			// すぐに開く場合.
			if (this.m_Anim.playAutomatically == true)
			{
				// When the clip plays automatically the window opens at once, so the wall fade
				// starts along with it.
				this.m_WallAnim.enabled = true;
				this.m_WallAnimPlaying = true;
				this.m_WallAnim.Play(true);
			}
			else
			{
				this.m_WallAnim.enabled = false;
			}
		}
		else
		{
			// Without an Animation, the UIPlayTween on this object is set to play forward on
			// activation across all children. Its finish callback clears m_TweenPlaying.
			this.m_Tween = this.GetComponent<UIPlayTween>();
			this.m_Tween.trigger = AnimationOrTween.Trigger.OnActivate;
			this.m_Tween.playDirection = AnimationOrTween.Direction.Forward;
			this.m_Tween.includeChildren = true;
			this.m_Tween.onFinished.Add((new EventDelegate(this.OnTweenFinished)));

			// The trigger was set to OnActivate just above, so this branch runs and both the tween
			// and the wall fade start immediately.
			if (this.m_Tween.trigger == AnimationOrTween.Trigger.OnActivate)
			{
				this.m_TweenPlaying = true;
				this.m_Tween.Play(true);
				this.m_WallAnim.enabled = true;
				this.m_WallAnimPlaying = true;
			}
			else
			{
				this.m_WallAnim.enabled = false;
			}
		}

		// The base Awake runs only after the transition components and flags are prepared.
		base.Awake();
	}

	/// <summary>
	/// 削除.
	/// </summary>
	protected override void OnDestroy()
	{
		this.m_Contents = null;
		this.m_AnimationName = null;
		this.m_Anim = null;
		this.m_AnimState = null;

		base.OnDestroy();
	}

	/// <summary>
	/// 表示用プレファブからインスタンスの生成.
	/// </summary>
	/// <param name="content_prefab_name">表示するコンテンツのプレハブ名.</param>
	/// <param name="layer">親インスタンスのパネルタイプ.</param>
	/// <param name="go_name">ゲームオブジェクトに設定する名前.</param>
	/// <typeparam name="T">親インスタンスのコンポーネントタイプ.</typeparam>
	public static T Create<T>(string content_prefab_name, PANEL_TYPE layer, string go_name = null) where T : MonoBehaviour
	{
		// Loads and instantiates the content prefab, then passes it to the other Create with the
		// given layer's centre anchor as the parent.
		Object prefab = ResourceLoader.Load(content_prefab_name);
		GameObject content = (GameObject)Instantiate(prefab);
		Transform parent = UIManager.GetAnchorTransform(layer, UIAnchor.Side.Center);
		T rContent = SortieSelectWindowBase.Create<T>(content, parent);

		return rContent;
	}

	/// <summary>
	/// 出撃選択ダイアログスクリーンの生成.
	/// </summary>
	/// <param name="content">新規表示コンテンツ.</param>
	/// <param name="parent">表示先の親.</param>
	public static T Create<T>(GameObject content, Transform parent) where T : MonoBehaviour
	{
		// The frame prefab is loaded on first use and cached in a static field shared by all
		// windows.
		if (s_prefab == null)
		{
			const string path = "Assets/Resources/Prefabs/Interfaces/Common/sortie_select_window_base.prefab";
			s_prefab = ResourceLoader.Load(path);
		}

		GameObject obj = (GameObject)Instantiate(s_prefab);
		// The frame is named after its content; for example, content "list" gives "window_list".
		obj.name = "window_" + content.name;

		// コンテンツの位置を保持.
		Vector3 localscale = content.transform.localScale;

		// 親を設定.
		content.transform.parent = parent;
		// The content takes the parent's layer recursively. A null parent leaves the layer as it
		// is. The saved localScale is put back afterwards because reparenting through
		// transform.parent keeps the world scale.
		if (parent != null)
		{
			Utility.SetLayerRecursively(content, parent.gameObject.layer, true);
		}

		// コンテンツの位置を復元.
		content.transform.localScale = localscale;

		// ウインドウ作成.
		SortieSelectWindowBase window = obj.GetComponent<SortieSelectWindowBase>();
		// SetContent moves the frame into the content's current place and then nests the content
		// inside it, so the content must already be under its final parent here.
		window.SetContent(content);

		// UIManagerに登録.
		UIManager.Manage(obj, true);

		// 座標.
		obj.transform.localPosition = Vector3.zero;

		// 結果.
		return content.GetComponent(typeof(T)) as T;
	}

	/// <summary>
	/// 生成の破棄.
	/// </summary>
	/// <param name="window"></param>
	public static void Destroy(GameObject window)
	{
		// Destruction goes through UIManager, which matches the UIManager.Manage registration in
		// Create.
		UIManager.DestroyUIObject(window.gameObject);
	}

	/// <summary>
	/// ウィンドウに表示するコンテンツ設定.
	/// </summary>
	/// <param name="content"></param>
	public void SetContent(GameObject content)
	{
		this.m_Contents = content;

		if (content != null)
		{
			// The frame copies the content's layer, parent, local position and scale, so it takes
			// over the spot the content held.
			Utility.SetLayerRecursively(this.gameObject, content.layer, true);

			// 親の座標を設定
			this.transform.parent = content.transform.parent;
			this.transform.localPosition = content.transform.localPosition;
			this.transform.localScale = content.transform.localScale;

			// コンテンツの位置を再設定.
			content.transform.parent = this.m_WindowSprite.transform;
			// The content is then nested under the window sprite, centred and at unit scale, so it
			// sits inside the frame.
			content.transform.localPosition = Vector3.zero;
			content.transform.localScale = Vector3.one;

			// Content that has a SortieSelectWindow component gets a back reference to this frame.
			SortieSelectWindow window = content.GetComponent<SortieSelectWindow>();
			if (window != null)
			{
				window.SetWindow(this);
			}
		}
	}

	/// <summary>
	/// ウィンドウを開けるステート
	/// </summary>
	protected override void OnOpen()
	{
		base.OnOpen();

		// The open clip plays from its start at half speed, while the tween variant plays forward.
		// m_TweenPlaying is set before Play so Opening waits until the finish callback clears it.
		if (this.m_Anim != null)
		{
			// アニメーション設定.
			this.m_AnimState.speed = 0.5f;
			this.m_AnimState.time  = 0.0f;

			this.m_Anim.Play(this.m_AnimationName);
		}
		else if (this.m_Tween != null)
		{
			// アニメーション設定.
			this.m_TweenPlaying = true;
			this.m_Tween.Play(true);
		}

		// The wall fade plays forward alongside, and OnWallTweenFinished clears its flag.
		if (this.m_WallAnim != null)
		{
			this.m_WallAnimPlaying = true;
			this.m_WallAnim.Play(true);
		}

		// 開いたとき.
		base.OpenedDelegate += OnOpened;
	}

	/// <summary>
	/// 開いた時.
	/// </summary>
	private void OnOpened()
	{
		// Once the window is fully open, the scene object is disabled and each MeshRenderer's
		// GameObject under the scene manager is deactivated. The array is kept so OnClose can
		// reactivate the same objects.
		if(SceneObject.Instance != null )
		{
			SceneObject.Instance.enabled = false;
		}

		// 3Dモデルを非表示.
		if (SceneManager.Instance != null)
		{
			models = SceneManager.Instance.gameObject.GetComponentsInChildren<MeshRenderer>();

			foreach (MeshRenderer mesh in models)
			{
				mesh.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// ウィンドウを閉じるステート
	/// </summary>
	protected override void OnClose()
	{
		// This undoes OnOpened. The scene object is re-enabled, the saved mesh objects that still
		// exist are reactivated, and each SimChara beneath them restarts its idle motion.
		if(SceneObject.Instance != null )
		{
			SceneObject.Instance.enabled = true;
		}

		// モデル.
		if (this.models != null)
		{
			foreach (MeshRenderer mesh in this.models)
			{
				if (mesh != null)
				{
					mesh.gameObject.SetActive(true);

					// アイドル再生.
					SimChara[] scs = mesh.transform.GetComponentsInChildren<SimChara>();

					foreach (SimChara sc in scs)
					{
						sc.PlayIdleMotion();
					}
				}
			}
		}

		// After the base close handling the transition runs backwards: the clip plays at speed -1
		// from its end time, and both tweens play in reverse.
		base.OnClose();


		if (this.m_Anim != null)
		{
			// アニメーション設定.
			this.m_AnimState.speed = -1.0f;
			this.m_AnimState.time  = this.m_AnimState.length;

			this.m_Anim.Play(this.m_AnimationName);
		}
		else if (this.m_Tween != null)
		{
			this.m_TweenPlaying = true;
			this.m_Tween.Play(false);
		}

		if (this.m_WallAnim != null)
		{
			this.m_WallAnimPlaying = true;
			this.m_WallAnim.Play(false);
		}
	}

	/// <summary>
	/// ウィンドウを開くステート
	/// </summary>
	protected override void Opening()
	{
		// The panel is invalidated on every frame of the transition so the moving frame redraws.
		// The base Opening runs only once the clip is no longer playing and both tween flags are
		// clear.
		this.m_WindowSprite.panel.Invalidate(true);

		if (this.m_Anim != null && this.m_Anim.IsPlaying(this.m_AnimationName) == true)
		{
			return;
		}

		if (this.m_TweenPlaying == true)
		{
			return;
		}

		if (this.m_WallAnimPlaying == true)
		{
			return;
		}

		base.Opening();
	}

	/// <summary>
	/// ウィンドウを閉じるステート
	/// </summary>
	protected override void Closing()
	{
		// This uses the same wait as Opening: the base Closing is held back until the clip, the
		// play tween and the wall fade have all finished.
		this.m_WindowSprite.panel.Invalidate(true);

		if (this.m_Anim != null && this.m_Anim.IsPlaying(this.m_AnimationName) == true)
		{
			return;
		}

		if (this.m_TweenPlaying == true)
		{
			return;
		}

		if (this.m_WallAnimPlaying == true)
		{
			return;
		}

		base.Closing();
	}

	/// <summary>
	/// 開く/閉じるアニメーションが完了した時
	/// </summary>
	private void OnTweenFinished()
	{
		this.m_TweenPlaying = false;
	}

	/// <summary>
	/// 背景アニメーションが完了した時
	/// </summary>
	private void OnWallTweenFinished()
	{
		this.m_WallAnimPlaying = false;
	}

	/// <summary>
	/// Close用のコライダーがクリックされたら
	/// </summary>
	/// <param name="go"></param>
	protected override void OnClickClose(GameObject go)
	{
		// Close clicks are ignored while any transition is running. The base close handling runs
		// only when the clip and both tween flags are idle.
		if (this.m_Anim != null && this.m_Anim.IsPlaying(this.m_AnimationName) == true)
		{
			return;
		}

		if (this.m_TweenPlaying == true)
		{
			return;
		}

		if (this.m_WallAnimPlaying == true)
		{
			return;
		}

		base.OnClickClose(go);
	}
}
