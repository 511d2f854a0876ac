using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An orthographic camera looking down on a map laid out on the x/z plane: the player drags it
/// (it glides on with its momentum when let go) and pinches to zoom; it is held inside the bounds
/// of the map's widgets, one block (m_bounds_one) per widget.
/// </summary>
[RequireComponent( typeof( Camera ))]
public class GameCamera : MonoBehaviour
{
	public float		m_max_camera_size	= 10.0f;
	public float		m_min_camera_size	= 3.0f;
	public float		m_init_camera_size	= 5.0f;
	public float		m_momentum_damp		= 9.0f;		// 慣性の減衰

	[System.NonSerialized]
	public Camera		m_camera;
	protected Transform	m_transform;
	protected UIRoot	m_root;
	protected Vector2	m_momentum			= Vector2.zero;	// x/z の速度(ワールド単位/秒)
	protected bool		m_pressed			= false;
	protected bool		m_is_freeze_x		= false;
	protected bool		m_is_freeze_y		= false;
	protected List<UIWidget>	m_widgets	= new List<UIWidget>();
	protected Bounds[]	m_bounds_one		= new Bounds[0];

	IEnumerator			m_move				= null;

	// The camera and its transform are at hand before any Start: a scene's main class places the
	// camera in its own Start.
	void Awake()
	{
		m_camera	= GetComponent<Camera>();
		m_transform	= transform;
	}

	public virtual void Start()
	{
		m_root		= NGUITools.FindInParents<UIRoot>( gameObject );
		m_camera.orthographicSize = m_init_camera_size;
	}

	public virtual void Update()
	{
		if ( m_pressed || m_move != null )
		{
			return;
		}
		if ( m_momentum.sqrMagnitude > 0.0001f )
		{
			Move( m_momentum * Time.deltaTime );
			m_momentum = Vector2.Lerp( m_momentum, Vector2.zero, Mathf.Clamp01( Time.deltaTime * m_momentum_damp ) );
		}
		else
		{
			m_momentum = Vector2.zero;
		}
	}

	public virtual void OnPress( bool pressed )
	{
		m_pressed = pressed;
		if ( pressed )
		{
			m_momentum = Vector2.zero;
		}
	}

	/// <summary>
	/// delta is in screen pixels; the map follows the finger.
	/// </summary>
	public virtual void OnDrag( Vector2 delta )
	{
		float world_per_pixel = m_camera.orthographicSize * 2.0f / Mathf.Max( 1, Screen.height );
		Vector2 move = -delta * world_per_pixel;
		Move( move );
		float dt = Mathf.Max( Time.deltaTime, 1.0f / 60.0f );
		m_momentum = new Vector2( m_is_freeze_x ? 0 : move.x, m_is_freeze_y ? 0 : move.y ) / dt;
	}

	/// <summary>
	/// delta is how far the fingers moved apart, in screen pixels; apart zooms in.
	/// </summary>
	public virtual void OnPinchMove( Vector2 fingerPos1, Vector2 fingerPos2, float delta )
	{
		float world_per_pixel = m_camera.orthographicSize * 2.0f / Mathf.Max( 1, Screen.height );
		m_camera.orthographicSize = Mathf.Clamp( m_camera.orthographicSize - delta * world_per_pixel, m_min_camera_size, m_max_camera_size );
	}

	void Move( Vector2 move )
	{
		Vector3 pos = m_transform.position;
		if ( !m_is_freeze_x ) { pos.x += move.x; }
		if ( !m_is_freeze_y ) { pos.z += move.y; }
		m_transform.position = pos;
	}

	public void SetPosition( Vector3 pos )
	{
		pos.y = m_transform.position.y;
		m_transform.position = pos;
		m_momentum = Vector2.zero;
	}

	public void AddWidgets( UIWidget widget )
	{
		m_widgets.Add( widget );
		CalculateWidgets();
	}

	/// <summary>
	/// Takes again the block of each widget, from its corners.
	/// </summary>
	public void CalculateWidgets()
	{
		m_bounds_one = new Bounds[m_widgets.Count];
		for ( int i = 0; i < m_widgets.Count; i++ )
		{
			m_bounds_one[i] = CalculateListWidgetsBounds( new List<UIWidget>{ m_widgets[i] } );
		}
	}

	public Bounds CalculateListWidgetsBounds( List<UIWidget> widgets )
	{
		bool first = true;
		Bounds bounds = new Bounds( Vector3.zero, Vector3.zero );
		foreach ( UIWidget widget in widgets )
		{
			if ( widget == null ) continue;
			foreach ( Vector3 corner in widget.worldCorners )
			{
				Vector3 c = new Vector3( corner.x, 0, corner.z );
				if ( first ) { bounds = new Bounds( c, Vector3.zero ); first = false; }
				else { bounds.Encapsulate( c ); }
			}
		}
		return bounds;
	}

	/// <summary>
	/// How far the view goes past the widgets' bounds on x and z (positive past the max side);
	/// moving the camera back by it brings the view inside. A view wider than the bounds keeps
	/// to their min side.
	/// </summary>
	public Vector3 CalculateConstrainOffset()
	{
		if ( m_widgets.Count == 0 )
		{
			return Vector3.zero;
		}
		Bounds area = CalculateListWidgetsBounds( m_widgets );
		float aspect = (float)Screen.width / Mathf.Max( 1, Screen.height );
		float half_z = m_camera.orthographicSize;
		float half_x = half_z * aspect;
		Vector3 pos = m_transform.position;
		Vector3 offset = Vector3.zero;

		if ( pos.x - half_x < area.min.x )			{ offset.x = ( pos.x - half_x ) - area.min.x; }
		else if ( pos.x + half_x > area.max.x )		{ offset.x = ( pos.x + half_x ) - area.max.x; }
		if ( pos.z - half_z < area.min.z )			{ offset.z = ( pos.z - half_z ) - area.min.z; }
		else if ( pos.z + half_z > area.max.z )		{ offset.z = ( pos.z + half_z ) - area.max.z; }
		return offset;
	}

	public void ConstrainToBounds( bool immediate )
	{
		Vector3 offset = CalculateConstrainOffset();
		if ( offset.sqrMagnitude <= 0.00001f )
		{
			return;
		}
		if ( immediate )
		{
			m_transform.position -= offset;
		}
		else
		{
			MoveHorizontal( m_transform.position - offset, m_transform.rotation, m_camera.orthographicSize, 0.2f );
		}
	}

	/// <summary>
	/// Glides to position (its height kept), rotation and zoom over move_sec seconds.
	/// </summary>
	public void MoveHorizontal( Vector3 position, Quaternion rotation, float orthographic_size, float move_sec, UITweener.Method method = UITweener.Method.Linear )
	{
		if ( m_move != null )
		{
			StopCoroutine( m_move );
		}
		m_momentum = Vector2.zero;
		position.y = m_transform.position.y;
		m_move = MoveRoutine( position, rotation, orthographic_size, move_sec, method );
		StartCoroutine( m_move );
	}

	IEnumerator MoveRoutine( Vector3 position, Quaternion rotation, float size, float sec, UITweener.Method method )
	{
		Vector3 from_pos = m_transform.position;
		Quaternion from_rot = m_transform.rotation;
		float from_size = m_camera.orthographicSize;
		float time = 0;
		while ( time < sec )
		{
			time += Time.deltaTime;
			float t = Mathf.Clamp01( time / sec );
			if ( method == UITweener.Method.EaseIn )			{ t = t * t; }
			else if ( method == UITweener.Method.EaseOut )		{ t = 1 - ( 1 - t ) * ( 1 - t ); }
			else if ( method == UITweener.Method.EaseInOut )	{ t = t * t * ( 3 - 2 * t ); }
			m_transform.position = Vector3.Lerp( from_pos, position, t );
			m_transform.rotation = Quaternion.Slerp( from_rot, rotation, t );
			m_camera.orthographicSize = Mathf.Lerp( from_size, size, t );
			yield return null;
		}
		m_transform.position = position;
		m_transform.rotation = rotation;
		m_camera.orthographicSize = size;
		m_move = null;
	}
}
