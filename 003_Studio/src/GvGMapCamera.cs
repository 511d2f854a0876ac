using UnityEngine;

[RequireComponent( typeof( Camera ))]
public class GvGMapCamera : GameCamera {
	/// <summary>
	/// How far the camera stands back from the point it looks at; the replay sets it to 0.
	/// </summary>
	[System.NonSerialized]
	public float m_camera_distanse;

	// Use this for initialization
	public override void Start () {
		base.Start();
		m_root.scalingStyle = UIRoot.Scaling.FixedSizeOnMobiles;
	}

	/// <summary>
	/// The three sizes come from the x, y and z scale of the camera_init_position marker.
	/// </summary>
	/// <summary>
	/// Forgets the map's widgets (the map is being replaced), so the camera is held by no bounds.
	/// </summary>
	public void ClearWidgets(){
		m_widgets.Clear();
		CalculateWidgets();
	}

	public void SetSize( float max_size, float min_size, float init_size ){
		m_max_camera_size	= max_size;
		m_min_camera_size	= min_size;
		m_init_camera_size	= init_size;
		m_camera.orthographicSize = init_size;
	}

	public void SetManualHeight( UIWidget rect ){
		// Height that keeps the rect's width filling the screen, e.g. a 1000 wide rect on
		// 1920x1080 gives 562, manual 281.
		int height			= Screen.height * rect.width / Screen.width; 
		m_root.manualHeight	= height / 2;
		m_root.maximumHeight = height;
		m_root.minimumHeight = height / 2;
	}

	/// <summary>
	/// Shifts the target so the camera view stays inside the widget bounds on x and z; if the view
	/// is wider than the bounds, the min side wins.
	/// </summary>
	public void MoveHorizontal( Vector3 target_position, float orthographic_size, float move_sec ){
		Vector3 	target			= target_position;
		target.y					= 0;
		Bounds		camera_bounds	= CalculateCameraBounds( target, orthographic_size );
		Bounds		location_bounds	= CalculateListWidgetsBounds( m_widgets );

		if( camera_bounds.min.x < location_bounds.min.x ){
			target.x				+= (location_bounds.min.x - camera_bounds.min.x);
		}else if( location_bounds.max.x < camera_bounds.max.x ){
			target.x				-= (camera_bounds.max.x - location_bounds.max.x);;
		}

		if( camera_bounds.min.z < location_bounds.min.z ){
			target.z				+= (location_bounds.min.z - camera_bounds.min.z );
		}else if( location_bounds.max.z < camera_bounds.max.z ){
			target.z				-= (camera_bounds.max.z - location_bounds.max.z );
		}

		this.MoveHorizontal( target, this.transform.rotation, orthographic_size, move_sec, UITweener.Method.EaseOut );
	}

	public Vector3 GetWorldPostion( UIAnchor.Side side ){
		Vector3 position= Vector3.zero;
		Bounds bounds	= CalculateCameraBounds( this.m_transform.position, this.m_camera.orthographicSize );
		switch( side ){
		case UIAnchor.Side.Left:
			Vector3 offset = (bounds.max - bounds.min)*0.5f;
			offset.y	= 0;
			position= bounds.center - offset;
			return position;
		}
		
		position				= m_camera.ScreenToWorldPoint( position );
		return position;
	}

	/// <summary>
	/// The view is twice the orthographic size tall, widened by the screen aspect; y extent is
	/// zero.
	/// </summary>
	Bounds CalculateCameraBounds( Vector3 target_pos, float orthographicsSize ) {

		var camera_x_over_y	        = (float)Screen.width / (float)Screen.height;
		var camera_height	        = orthographicsSize * 2;
		return new Bounds( target_pos,
			new Vector3( camera_height * camera_x_over_y, 0, camera_height ) );
	}

	public override void OnDrag ( Vector2 delta ) {
		base.OnDrag( delta );

		Vector3 constrain_offset	= this.CalculateConstrainOffset();
		
		// Small threshold avoids correcting drift from float noise and keeps momentum alive.
		if ( constrain_offset.sqrMagnitude > 0.00001f ) {
			m_transform.position	-= constrain_offset;
			m_momentum				= Vector2.zero;
		}

	}
}
