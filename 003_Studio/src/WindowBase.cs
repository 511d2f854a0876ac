/*
 * Frames a separately loaded content prefab in a shared window prefab. Create loads and
 * instantiates the content and the window. SetContent puts the window in the content's place and
 * moves the content under the window sprite. SetSize then sizes the collider and the sprite from
 * WindowContentBase.m_window_size. Opening and closing play either a legacy Animation or a
 * UIPlayTween, together with a TweenAlpha fade on the wall. Opening, Closing and OnClickClose wait
 * until every playing flag is clear, and the tween finish callbacks clear those flags.
 */
using UnityEngine;

public class WindowBase : WindowSystem
{
	private const string DEFAULT_ANIMATION_NAME = "CommonWindowOpen";
	private const string WALL_SPRITE_NAME = "common_part_bg";
	/// <summary>
	/// The window prefab is loaded on the first Create and then shared by every window after that.
	/// </summary>
	private static Object s_prefab = null;

	[SerializeField] protected string m_AnimationName;

	[SerializeField] protected UISprite m_WindowSprite;		//!< ウィンドウスプライト
	public UISprite WindowSprite{ get { return m_WindowSprite; } }
	[SerializeField] protected UISprite m_TitleSprite;
	[SerializeField] protected UISprite m_WallSprite;
	[SerializeField] protected UILabel m_Title;
	[SerializeField] protected Collider m_ColliderWall;		//!< コントローラー処理用の壁
	[SerializeField] protected Collider m_ColliderButton;	//!< コントローラー処理用閉じるボタン
	[SerializeField] protected GameObject m_Contents;
	[SerializeField] protected UIEventListener m_BackButton;	//!< 閉じるボタン

	protected Animation m_Anim;
	protected AnimationState m_AnimState;
	protected UIPlayTween m_Tween;
	protected bool m_TweenPlaying = false;
	protected UITweener m_WallAnim;
	protected bool m_WallAnimPlaying = false;
	
	/// <summary>
	/// This flag only affects clicks on the wall collider inside OnClickClose.
	/// </summary>
	protected bool m_EnableWallClose = true;

	#region Properties


	/*!
	 * @brief 壁の使用状態を取得・設定
	 * @warning ダイアログなどで使用する
	 * @param 壁を使用するならtrue
	 */
	public bool EnableWall
	{
		get { return m_ColliderWall.enabled; }
		set { m_ColliderWall.enabled = value; }
	}


	/*!
	 * @brief 壁をクリックして画面を閉じることを可能にする（贅沢な割り込み）
	 * @param 壁を使用して画面を閉じるならtrue
	 */
	public bool EnableWallClose
	{
		get{ return m_EnableWallClose; }
		set{ m_EnableWallClose = value; }
	}

	/*!
	 * @brief	壁に使用されているスプライトを取得・設定
	 * @param	壁を表示するならtrue
	 * EnableWallを使うとちらつくので使わないでください
	 */
	public bool VisibleWall
	{
		// Any non-null sprite name counts as visible, not only WALL_SPRITE_NAME.
		get{ return (m_WallSprite.spriteName != null); }
		set
		{
			if( value == true ){
				m_WallSprite.spriteName = WALL_SPRITE_NAME;
			}else{
				m_WallSprite.spriteName = null;
			}
		}
	}

	/*!
	 * @brief 閉じるボタンを取得・設定
	 * @warning 戻るボタンの处理の影響を受けます
	 * trueを渡すと戻るボタンでも閉じることができます。
	 * falseを渡すと戻るボタンでは閉じることができません。
	 */
	public bool EnableCloseButton
	{
		get{ return m_ColliderButton.gameObject.activeSelf; }
		set{
			// Enabling the close button clears m_Locked, and disabling it sets m_Locked. The
			// getter reads whether the close collider's object is active.
			m_Locked = !value;
			m_ColliderButton.gameObject.SetActive( value );
		}
	}

	/*!
	 * @brief ウィンドウタイトルを取得・設定
	 */
	public string TitleText 
	{
		get
		{
			if( m_Title != null )
			{
				return m_Title.text;
			}
			return string.Empty;
		}
		set
		{
			if( m_Title != null )
			{
				m_Title.text = value;
				// The title sprite is shown only for a non-empty title. If m_Title is null, the
				// setter does nothing and the getter returns an empty string.
				if( value != null && value != "" )
				{
					m_TitleSprite.enabled = true;
				}
				else
				{
					m_TitleSprite.enabled = false;
				}
			}
		}
	}
	#endregion

	protected override void Awake()
	{
		// Button anchors stay off until SetSize turns them on once the window size is known.
		SetButtonsAnchorEnable(false);

		// 再生する時のアニメーション名
		if (string.IsNullOrEmpty(m_AnimationName)) {
			m_AnimationName = DEFAULT_ANIMATION_NAME;
		}

		// The wall sprite's TweenAlpha drives the wall fade, and its finish callback clears
		// m_WallAnimPlaying.
		m_WallAnim = m_WallSprite.gameObject.GetComponent<TweenAlpha>();
		m_WallAnim.onFinished.Add( new EventDelegate( OnWallTweenFinished ) );
		m_TweenPlaying = false;
		m_WallAnimPlaying = false;

		// レガシーアニメーション(古い仕様なので グレーのはず)
		m_Anim = GetComponentInChildren<Animation>();
		if( m_Anim != null ){
			m_AnimState = m_Anim[m_AnimationName];
			// Animationコンポーネントがついた瞬間からアニメーションを開始する
			if (m_Anim.playAutomatically) {
				m_WallAnim.enabled = true;
				m_WallAnimPlaying = true;
				m_WallAnim.Play(true);
			} else {
				m_WallAnim.enabled = false;
			}
		}
		// Tweenアニメーション
		else{
			m_Tween = GetComponent<UIPlayTween>();

			// The trigger is set to OnActivate just before it is tested, so with these settings
			// the if branch always runs and starts both tweens here.
			m_Tween.trigger = AnimationOrTween.Trigger.OnActivate;
			m_Tween.playDirection = AnimationOrTween.Direction.Forward;
			m_Tween.includeChildren = true;
			m_Tween.onFinished.Add( new EventDelegate( OnTweenFinished ) );

			if( m_Tween.trigger == AnimationOrTween.Trigger.OnActivate ){
				m_TweenPlaying = true;
				m_Tween.Play( true );
				m_WallAnim.enabled = true;
				m_WallAnimPlaying = true;
			}else{
				m_WallAnim.enabled = false;
			}

		}

		// 戻るボタン
		if (m_BackButton != null) {
			m_BackButton.gameObject.SetActive (false);
		}

		// タイトル
		if (m_TitleSprite != null) {
			// Clearing the title also hides the title sprite until the content sets a title.
			TitleText = string.Empty;
		}

		base.Awake();
	}

	protected override void OnDestroy()
	{
		m_Contents = null;
		m_AnimationName = null;
		m_Anim = null;
		m_AnimState = null;

		base.OnDestroy();
	}

	/*!
	 * \brief ウィンドウを生成し、下部にあるコンテンツをウィンドウの子に移動し、そのコンテンツと紐づいたスクリプトのインスタンスを返します.
	 * \param content_prefab_name コンテンツのPrefabファイルパス
	 * \param parent 親
	 * \return スクリプトのインスタンス
	 */
	public static T Create<T>(string content_prefab_name, Transform parent,string go_name = null) where T : MonoBehaviour
	{
        // This overload does not call SetPositionRelativeTo, so the window stays where SetContent
        // placed it.
        Object content = ResourceLoader.Load(content_prefab_name);
        GameObject content_instance = (GameObject)Object.Instantiate( content );
		if (go_name != null) {
            content_instance.name = go_name;
		}

        return Create<T>(content_instance, parent);
	}

    public static T Create<T>(string content_prefab_name, PANEL_TYPE layer = PANEL_TYPE.UI_DIALOG, UIAnchor.Side anchor = UIAnchor.Side.Center,string go_name = null) where T : MonoBehaviour
    {
        Object content = ResourceLoader.Load(content_prefab_name);
        GameObject content_instance = (GameObject)Object.Instantiate(content);
        if (go_name != null)
        {
            content_instance.name = go_name;
        }

        Transform parent = UIManager.GetAnchorTransform(layer, anchor);

        T rt = Create<T>(content_instance, parent);

        //! ウィンドウをアンカー位置に画面サイズ分うごく
        WindowBase wnd = NGUITools.FindInParents<WindowBase>(content_instance);
        wnd.SetPositionRelativeTo(anchor);

        return rt;
    }

	/*!
	 * \brief ウィンドウを生成し、引数にあるコンテンツをウィンドウの子に移動し、そのコンテンツと紐づいたスクリプトのインスタンスを返します.
	 * \param content コンテンツ
	 * \param parent 親
	 * \return スクリプトのインスタンス
	 */
	public static T Create<T>(GameObject content, Transform parent) where T : MonoBehaviour
	{
		if (s_prefab == null) {
			string path = "Assets/Resources/Prefabs/Interfaces/Common/window.prefab";
			s_prefab = ResourceLoader.Load(path);
		}

		GameObject window = (GameObject)Object.Instantiate( s_prefab );
		// For example, content named "dialog_stamina_recovery" gives a window named
		// "window_dialog_stamina_recovery".
		window.name = "window_" + content.name;

		// Setting transform.parent keeps the world scale and so changes the local scale. The old
		// local scale is saved here and restored after the move.
		Vector3 scale = content.transform.localScale;
		content.transform.parent = parent;
		if (parent != null) {
			Utility.SetLayerRecursively (content, parent.gameObject.layer, true);
		}
		content.transform.localScale = scale;

		WindowBase wb = window.GetComponent<WindowBase>();
		wb.SetContent( content );

		UIManager.Manage( window, true );

		window.transform.localPosition = Vector3.zero;

		// The result is the content's component of type T, or null if it has none.
		return content.GetComponent(typeof(T)) as T;
	}

	/*!
	 * \brief ウィンドウを削除します。
	 */
	public static void Destroy(GameObject window)
	{
		UIManager.DestroyUIObject( window.gameObject );
	}

	/// <summary>
	/// The window sprite is shifted by half its size toward the centre. For example, TopLeft with a
	/// size of 400×300 gives an offset of (+200, -150), while Center leaves the offset at zero. The
	/// wall collider is then moved to world origin.
	/// </summary>
	public void SetPositionRelativeTo(UIAnchor.Side anchor)
	{
		WindowContentBase wcb = m_Contents.GetComponent<WindowContentBase>();
		if(wcb == null)
		{
			return;
		}
		Vector3 offset = Vector3.zero;
		if (anchor == UIAnchor.Side.TopLeft || anchor == UIAnchor.Side.Left || anchor == UIAnchor.Side.BottomLeft) {
			offset.x = wcb.m_window_size.x * 0.5f;
		} else if (anchor == UIAnchor.Side.TopRight || anchor == UIAnchor.Side.Right || anchor == UIAnchor.Side.BottomRight) {
			offset.x = -wcb.m_window_size.x * 0.5f;
		}

		if (anchor == UIAnchor.Side.Top || anchor == UIAnchor.Side.TopLeft || anchor == UIAnchor.Side.TopRight) {
			offset.y = wcb.m_window_size.y * -0.5f;
		} else if (anchor == UIAnchor.Side.Bottom || anchor == UIAnchor.Side.BottomLeft || anchor == UIAnchor.Side.BottomRight) {
			offset.y = wcb.m_window_size.y * 0.5f;
		}

		m_WindowSprite.transform.localPosition += offset;
		m_ColliderWall.gameObject.transform.position = Vector3.zero;
	}

	/*!
	 * \brief コンテンツをウィンドウにセットします。
	 * \param content コンテンツ
	 */
	public void SetContent(GameObject content)
	{
		m_Contents = content;

		if (content != null) {
			// The content's layer is applied to the whole window hierarchy, so both are rendered
			// on the same layer.
			Utility.SetLayerRecursively (base.gameObject, content.layer, true);

			// The window takes over the content's parent, local position and scale. The content
			// then moves under the window sprite at a Y offset of 10000000, and SetSize moves it
			// back to zero. SetSize runs only when the content has a WindowContentBase.
			this.transform.parent = content.transform.parent;
			this.transform.localPosition = content.transform.localPosition;
			this.transform.localScale = content.transform.localScale;

			// 内部に仮定状態になっているので所定の位置に座標に戻す
			content.transform.parent = m_WindowSprite.transform;
			content.transform.localPosition = Vector3.up * 10000000;
			content.transform.localScale = Vector3.one;

			WindowContentBase wnd = content.GetComponent<WindowContentBase>();
			if (wnd != null) {
				wnd.SetWindow(this);
				SetSize(wnd);
			}
		}
	}

	/*!
	 * \brief ウィンドウのサイズを取得し、それに応じてウィンドウの当たり判定と枠組み部分の描画サイズを調整します。
	 * \param wcb コンテンツ
	 */
	public void SetSize(WindowContentBase wcb)
	{
		BoxCollider bc = m_WindowSprite.gameObject.GetComponent<BoxCollider>();
		if (bc == null) {
			// A BoxCollider is added if none exists. The sprite size is cast to int, so a width of
			// 400.7 becomes 400.
			bc = m_WindowSprite.gameObject.AddComponent<BoxCollider>();
		}
		Vector3 size = new Vector3(wcb.m_window_size.x, wcb.m_window_size.y, 0);
		bc.size = size;
		m_WindowSprite.width = (int)wcb.m_window_size.x;
		m_WindowSprite.height = (int)wcb.m_window_size.y;

		SetButtonsAnchorEnable(true);

		if (m_Contents != null) {
			m_Contents.transform.localPosition = Vector3.zero;
		}
	}

	private void SetButtonsAnchorEnable(bool enable)
	{
		if( m_BackButton != null )
		{
			UIAnchor anchor = m_BackButton.gameObject.GetComponent<UIAnchor>();
			// Anchors are switched on and off together with runOnlyOnce, so when enabled they
			// position the buttons once.
			anchor.runOnlyOnce = enable;
			anchor.enabled = enable;
		}

		if( m_ColliderButton != null )
		{
			UIAnchor anchor = m_ColliderButton.gameObject.GetComponent<UIAnchor>();
			anchor.runOnlyOnce = enable;
			anchor.enabled = enable;
		}
	}

	protected override void OnOpen()
	{
		base.OnOpen();

		// Opening plays the legacy clip forward from time 0, or plays the tween forward when there
		// is no Animation. The wall fade plays forward in both cases.
		if( m_Anim != null ){
			m_AnimState.speed = 1.0f;
			m_AnimState.time = 0.0f;
			m_Anim.Play( m_AnimationName );
		}else if( m_Tween != null ){
			m_TweenPlaying = true;
			m_Tween.Play( true );
		}

		if (m_WallAnim != null) {
			m_WallAnimPlaying = true;
			m_WallAnim.Play(true);
		}
	}
	
	protected override void OnClose()
	{
		base.OnClose();

		if( m_Anim != null ){
			//●CLOSEアニメ
			m_AnimState.speed = -1.0f;
			m_AnimState.time = m_AnimState.length;
			m_Anim.Play( m_AnimationName );
		}else if( m_Tween != null ){
            m_TweenPlaying = true;
            m_Tween.Play(false);
		}

		if (m_WallAnim != null) {
			m_WallAnimPlaying = true;
			m_WallAnim.Play(false);
		}

	}

	protected override void Opening()
	{
		if( m_WindowSprite.panel != null )
		{
			// The panel is invalidated on every call, even while an animation is still running.
			m_WindowSprite.panel.Invalidate( true );
		}
		// base.Opening runs only after the legacy clip, the tween and the wall fade have all
		// stopped.
		if( IsAnimating() )
		{
			return;
		}
		base.Opening();
	}

	private bool IsAnimating()
	{
		// アニメーション中は何もしない
		if( m_Anim != null && m_Anim.IsPlaying( m_AnimationName ) ){
			return true;
		}
		if( m_TweenPlaying ){
			return true;
		}

		if (m_WallAnimPlaying) {
			return true;
		}

		return false;
	}

	protected override void Closing()
	{
		if( m_WindowSprite.panel != null )
		{
			m_WindowSprite.panel.Invalidate( true );
		}
		// アニメーション中は何もしない
		if( m_Anim != null && m_Anim.IsPlaying( m_AnimationName ) ){
			return;
		}
		if( m_TweenPlaying ){
			return;
		}

		if (m_WallAnimPlaying) {
			return;
		}
		base.Closing();
	}

	private void OnTweenFinished()
	{
		m_TweenPlaying = false;
	}

	private void OnWallTweenFinished() {
		m_WallAnimPlaying = false;
	}

	protected override void OnClickClose( GameObject go ) 
	{
		// ! binds first and && before ||. So the click is ignored when the close button is
		// disabled, or when wall closing is off and the clicked object is the wall collider.
		if (!EnableCloseButton || !m_EnableWallClose && go.GetInstanceID() == m_ColliderWall.gameObject.GetInstanceID()) {
			return;
		}

		// Close clicks are ignored while any open or close animation is running.
		if( IsAnimating() ) {
			return;
		}
		base.OnClickClose(go);
	}
}
