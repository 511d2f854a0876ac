/*
 * Abstract base for NGUI icon widgets. Create instantiates the prefab for an IconType. Awake
 * routes the touch listener's click, press, drag and scroll events to public Action delegates, and
 * Update times long presses. SetTexture and Update load the main picture, unloading the previous
 * asset bundle when the path changes or the icon is destroyed. SetButtonStyle switches between the
 * button look and a plain look, and the Extend methods add or remove IconExtend components on the
 * same object.
 */
using UnityEngine;
using System;

public abstract class IconBase : MonoBehaviour
{
	/// <summary>
	/// Seconds a press must last before eventLongPush fires.
	/// </summary>
	private const float LONG_HOVER_SEC = 0.9f;
	private float hoveringTime;
	[HideInInspector]
	public UIEventListener			m_touch_listenter;
	public System.Action<IconBase> 	eventLongPush;
	public System.Action<IconBase> 	eventClicked;
	public System.Action<IconBase> 	eventPress;
	public System.Action<IconBase> 	eventRelease;
	public object Data { get; set; }

	/// <summary>
	/// Path of the picture now loaded; empty means there is nothing to unload.
	/// </summary>
	private string m_crnt_pict_path = string.Empty;
	
	protected string ButtonIconBG = "icon_bg_02";
	protected string NoButtonIconBG = "icon_bg";

	private UIWidget[] 	m_widgets;

	/// <summary>
	/// A single-entry cache shared by every icon type: only the most recently loaded prefab is
	/// kept.
	/// </summary>
	private static IconType 	s_type;
	private static GameObject 	s_prefab;

	[SerializeField]
	protected Transform		m_button_root			= null;
	[SerializeField]
	protected UIButton 		m_ui_button 			= null;
	[SerializeField]
	protected UIButtonScale 		m_ui_button_scale 			= null;
	[SerializeField]
	protected UISprite		m_button_sprite			= null;
	[SerializeField]
	protected GameObject	m_obj_root 				= null;
	[SerializeField]
	protected UITexture 	m_main_texture 			= null;

	public UILabel 			m_state_label 			= null;

	protected bool isPressed;
	public abstract IconType IconType { get; }
	private bool 			m_is_button = true;
	protected Vector3 ButtonPos {
		get {
			return m_button_root != null ? m_button_root.localPosition : Vector3.zero;
		}
	}
	protected Vector3 NoButtonPos {
		get {
			return new Vector3 ( 0f, -4f, 0f );
		}
	}
        
	public static T Create <T> ( IconType type ) where T : IconBase
	{
		// Example: Hero, Hero, Item, Hero loads the hero prefab, reuses it, loads the item prefab,
		// then loads the hero prefab again.
		if ( s_prefab == null || s_type != type  )
		{
			s_type   = type;

			string path = GetPrefabPath( type );

			s_prefab = (GameObject)ResourceLoader.Load ( path );
		}

		var root = GameObject.Instantiate<GameObject>( s_prefab );

		// Null when the prefab root has no component of type T.
		return root.GetComponent <T>();
	}

	public static IconBase Create ( IconType type )
	{
		return Create<IconBase>( type );
	}

	private static string GetPrefabPath( IconType type )
	{
		switch ( type )
		{
			//----------------------
		case IconType.Hero: 
			return "Assets/Resources/Prefabs/Interfaces/Icon/hero_icon.prefab" ;
			
			//----------------------
		case IconType.Crew: 
			return "Assets/Resources/Prefabs/Interfaces/Icon/crew_icon.prefab" ;
			
			//----------------------
		case IconType.Item:
			return "Assets/Resources/Prefabs/Interfaces/Icon/item_icon.prefab" ;
			
			//----------------------
		case IconType.Ship: 
			return "Assets/Resources/Prefabs/Interfaces/Icon/ship_icon.prefab" ;

        //----------------------
        case IconType.SortieShip:
            return "Assets/Resources/Prefabs/Interfaces/Common/sortie_ship.prefab";

        //----------------------
        case IconType.Obj:
            return "Assets/Resources/Prefabs/Interfaces/Icon/obj_icon.prefab";

            //----------------------
        case IconType.ItemLoginBonus:
            return "Assets/Resources/Prefabs/Interfaces/Icon/item_icon_loginbonus.prefab";

            //----------------------
        case IconType.ItemRtsResult:
            return "Assets/Resources/Prefabs/Interfaces/Icon/item_icon_result.prefab";



            //----------------------
        default:
			return "Assets/Resources/Prefabs/Interfaces/Icon/item_icon.prefab" ;
		}
	}
	
	//--------------------------------------------------------

	protected virtual void Awake()
	{
		// Touches are taken from the button's object when one is assigned, otherwise from the icon
		// root.
		var touch = ( m_ui_button != null ? m_ui_button.gameObject : gameObject  );

		m_touch_listenter = UIEventListener.Get( touch );
		m_touch_listenter.onClick  += OnClickButton;
		m_touch_listenter.onDrag   += OnDragButton;
		m_touch_listenter.onScroll += OnScrollButton;
		m_touch_listenter.onPress  += OnPressButton;

		// Collected once and only active widgets, so widgets added or inactive at this point are
		// not moved by SetButtonStyle.
		m_widgets = GetComponentsInChildren <UIWidget>();
	}

	protected virtual void OnDestroy()
	{
		if ( !string.IsNullOrEmpty( m_crnt_pict_path ) )
		{
			AssetBundleData.Unload( m_crnt_pict_path, true );
		}
	}

	protected virtual void Update()
	{
		// Time accumulates while pressed. Past 0.9 s the counter and flag reset, so the long push
		// fires once per press.
		if( isPressed ) {

			hoveringTime+= Time.fixedDeltaTime;
			if( LONG_HOVER_SEC < hoveringTime ) {

				hoveringTime = 0;
				isPressed = false;

				if ( eventLongPush != null ) {
					eventLongPush ( this );
				}
			}
		}

		// While the texture is empty, loading m_crnt_pict_path is retried every frame. On success
		// the texture fades in from alpha 0 to 1 over 0.2 s, then ForceUpdateColor runs.
		if ( m_main_texture != null && m_main_texture.mainTexture == null ) {

			m_main_texture.mainTexture = (Texture2D)ResourceLoader.Load ( m_crnt_pict_path );

			if(m_main_texture.mainTexture != null) 
			{
				m_main_texture.alpha = 0f;
				TweenAlpha tween_alpha = TweenAlpha.Begin ( m_main_texture.gameObject, 0.2f, 1f );

                tween_alpha.SetStartToCurrentValue();
				tween_alpha.onFinished.Add ( new EventDelegate ( ForceUpdateColor ) );
			}
		}
	}

	/// <summary>
	/// Has no effect when the icon has no NGUIColorInheritance.
	/// </summary>
	protected void ForceUpdateColor(){

		NGUIColorInheritance nci = GetComponent<NGUIColorInheritance>();
		if( nci ) {

			nci.UpdateChild ( m_main_texture );
		}
	}

	public void SetDepth( UIWidget parent )
	{
		SetDepth ( parent.depth + 1 );
	}
	
	/// <summary>
	/// Adds an offset to every widget, inactive ones too, rather than setting it: a widget at depth
	/// 2 with depth 10 becomes 12. The UIWidget overload passes parent depth plus one.
	/// </summary>
	public void SetDepth( int depth )
	{
		var widgets = GetComponentsInChildren <UIWidget>(true);
		
		foreach ( var widget in widgets ){
			
			widget.depth += depth;
		}
	}

	protected void SetTexture( string path )
	{
        if (path == null)
        {
            // nullのときはダミーテクスチャが入ってしまうためreturn
            return;
        }

		// The same path does nothing. On a change, the old bundle is unloaded only when a texture
		// was showing and a path was set.
		if ( !( path.Equals ( m_crnt_pict_path ) ) )
		{
			if ( m_main_texture.mainTexture != null && !string.IsNullOrEmpty( m_crnt_pict_path ) )
			{
				m_main_texture.mainTexture = null;

				AssetBundleData.Unload( m_crnt_pict_path, true );
			}

			m_crnt_pict_path = path;
			AssetBundleManager.LoadFile ( path , true );
			var tex = (Texture2D)ResourceLoader.Load( m_crnt_pict_path );

            // A missing texture leaves the icon transparent; Update then keeps retrying the load.
            if ( tex == null )
            {
                m_main_texture.mainTexture = null;
                m_main_texture.alpha       = 0;
            }
            else
            {
                m_main_texture.mainTexture = tex;
                m_main_texture.alpha       = 1;    //瞬時に消失し画像がnullになる時間を回避
                
            }
		
		}
	}

	public void Dispose ()
	{
		Destroy ( gameObject );
	}
	
	public virtual void SetButtonStyle ( bool is_button )
	{
		// Nothing happens when the style is unchanged, so the position shift below is applied once
		// per toggle and widgets do not drift.
		if ( m_is_button != is_button ) {

			m_is_button = is_button;

			if ( m_ui_button != null ) {
				m_ui_button.normalSprite = 
					!is_button ? NoButtonIconBG : ButtonIconBG;
			}
			
			if ( m_button_sprite != null ) {
                
				m_button_sprite.spriteName = 
					!is_button ? NoButtonIconBG : ButtonIconBG;
                
                m_button_sprite.MakePixelPerfect();
			}
			
			// Offset from the button root position to (0, -4, 0). With the root at (0, 6, 0) it is
			// (0, -10, 0): added for the plain style, subtracted to go back.
			var add_pos = NoButtonPos - ButtonPos;
			foreach ( var widget in m_widgets ) {

				// Skips the object root itself and widgets whose parent is another widget, since
				// those move with their parent.
				if ( widget.transform == m_obj_root.transform ) {
					continue;
				}

				if ( widget.transform.parent != m_obj_root.transform ) {

					var parent = widget.transform.parent.GetComponent <UIWidget> ();

					if ( parent != null ) {
						continue;
					}
				}

				widget.transform.localPosition += (!is_button ? add_pos : -add_pos);
			}

			if ( m_ui_button_scale != null ) {

				m_ui_button_scale.enabled = is_button;
			}

			// The plain style turns the collider off so the icon takes no touches.
			SetActiveCollider ( is_button );
		}
	}

	public void SetActiveCollider ( bool active )
	{

		// The collider used is the button's when a button is assigned, otherwise the icon root's.
		if ( m_ui_button != null ) {

			m_ui_button.GetComponent <Collider>().enabled = active;
			m_ui_button.enabled = active;
		}
		else {

			this.GetComponent <Collider>().enabled = active;
		}
	}

	public UIButton GetButton ()
	{
		return m_ui_button;
	}

	public UISprite GetButtonSprite ()
	{
		return m_button_sprite;
	}

	public UIButtonScale GetButtonScale ()
	{
		return m_ui_button_scale;
	}
	
	//--------------------------------------------------------
	
	protected virtual void OnClickButton( GameObject go )
	{

		if ( eventClicked != null ){

			eventClicked( this );
		}
	}
	
	protected virtual void OnPressButton( GameObject go, bool isPressed )
	{
		this.isPressed = isPressed;
		// When a long-push handler is set, eventPress and eventRelease are never called; only the
		// long-press state is updated, and a release resets the timer.
		if( eventLongPush != null ) {
			if( !isPressed ) {
				hoveringTime = 0;
			}
			return;
		}

		if ( isPressed ){

			if ( eventPress != null ){

				eventPress( this );
			}
		}
		else{

			if ( eventRelease != null ){
				
				eventRelease( this );
			}
		}
	}

	protected virtual void OnScrollButton( GameObject go, float delta )
	{
		// A positive delta cancels a pending long press. Drag passes the vector's magnitude, so
		// any nonzero drag cancels too.
		if( 0 < delta ) {
			hoveringTime = 0;
			isPressed = false;
		}
	}

	protected virtual void OnDragButton( GameObject go, Vector2 deleta )
	{
		OnScrollButton( go, deleta.magnitude );
	}

	/// <summary>タッチインフォフレーム機能を拡張します。</summary>
	public void Extend_TouchInfoFrame ()
	{
		// Adds at most one such component, and turns the collider on so presses reach it.
		var extended = this.gameObject.GetComponent <IconExtend_TouchInfoFrame> ();

		if ( extended == null ) {

			extended = gameObject.AddComponent <IconExtend_TouchInfoFrame> ();
		}

		this.SetActiveCollider ( true );
	}

	/// <summary>タッチ挙動拡張を削除します。</summary>
	public void Extend_Remove <T> () where T : IconExtend
	{
		// Removes only the first component of type T found.
		T component = this.gameObject.GetComponent <T> ();

		if ( component != null ) {

			GameObject.DestroyObject ( component );
		}
	}

	/// <summary>拡張機能をすべて削除します。</summary>
	public void Extend_RemoveAll ()
	{
		// Covers every IconExtend subclass on the object.
		var components = this.gameObject.GetComponents <IconExtend> ();

		foreach ( var component in components ) {

			GameObject.DestroyObject ( component );
		}
	}
}
