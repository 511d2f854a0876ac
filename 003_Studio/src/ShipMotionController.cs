/*
 * Plays a ship's legacy Animation clips from a motion table loaded by id, and queues each clip's
 * follow-up motion. Load must run before Init, because Init resets playback state, hooks the
 * owner's move-start and stopped events, and starts the idle clip. PlayMotion finds a table entry,
 * switches the clip through ChangeMotion and stores the entry's follow-up in m_next_motion_id.
 * Exec, called each frame, plays that queued clip once the current one has stopped. m_motion_id
 * holds the current clip name and is shared by GetMotionTimer, SetNextMotion and Exec.
 */
using UnityEngine;

public class ShipMotionController : MonoBehaviour
{
	//-------------------------
	protected Ship m_owner;

	public Animation ShipAnimation { get; protected set; }
	//-------------------------

	//-------------------------
	[SerializeField] protected ShipMotionData m_motion_data;

	[SerializeField] protected string m_motion_id;
	[SerializeField] protected string m_next_motion_id;
	[SerializeField] protected bool m_cross_fade;
	//-------------------------

	//-------------------------
	public virtual void Load( int ship_motion_id )
	{
		// Load expects a Ship on this GameObject and an Animation on its model node.
		m_owner = this.GetComponent<Ship>();
		ShipAnimation = m_owner.GetMdlNode().GetComponent<Animation>();

		// If no entry is found, m_motion_data stays null, so PlayMotion does nothing and
		// HasMotion(enum) returns false.
		m_motion_data = DataTableManager.GetData<ShipMotionData>( ship_motion_id );
	}

	public virtual void Init()
	{
		m_motion_id = null;
		m_next_motion_id = null;
		m_cross_fade = false;

		//必要なモーションイベントの登録を行う
		//移動開始
		if ( HasMotion( BTL_SHIP_MOTION_TYPE.MOVE ) )
		{
			// A handler is hooked only when the table has that motion, so ships without a MOVE or
			// IDLE clip keep the animation they already had.
			m_owner.eventMoveStart += ( pos ) =>
			{
				PlayMotion( BTL_SHIP_MOTION_TYPE.MOVE );
			};
		}
		//待機
		if ( HasMotion( BTL_SHIP_MOTION_TYPE.IDLE ) )
		{
			m_owner.eventStoped += () =>
			{
				PlayMotion( BTL_SHIP_MOTION_TYPE.IDLE );
			};
			// Idle starts at once, without waiting for a stop event.
			PlayMotion( BTL_SHIP_MOTION_TYPE.IDLE );
		}
	}

	public virtual void Exec()
	{
		//次のモーションが指定されていたら再生
		if ( !IsPlayAnimation()
		  && !string.IsNullOrEmpty( m_next_motion_id )
		  && m_motion_id != m_next_motion_id )
		{
			// This runs only after the current clip has stopped and when the queued clip differs
			// from it. The queue is cleared so the clip is played once.
			this.ChangeMotion( m_next_motion_id, true );
			m_next_motion_id = null;
		}
	}

	public virtual void PlayMotion( BTL_SHIP_MOTION_TYPE motion_type, bool cross_fade = true )
	{
		if ( m_motion_data == null ) { return; }

		// The enum value is used directly as the index into motion_one.
		ShipMotionOneData motion_one = m_motion_data.motion_one[ (int)(motion_type) ];

		//モーション再生
		ChangeMotion( motion_one.name, cross_fade );

		//もし、次ループなどで指定されているものがあれば、保持しておく
		if ( !string.IsNullOrEmpty( motion_one.next_motion ) )
		{
			// SetNextMotion ignores a follow-up equal to the clip just started, because
			// ChangeMotion has already set m_motion_id to it.
			SetNextMotion( motion_one.next_motion, true );
		}
	}

	public virtual void PlayMotion( string motion_name, bool cross_fade = true )
	{
		if ( m_motion_data == null ) { return; }
		
		// The first entry with a matching name wins. An unknown name changes nothing.
		foreach ( ShipMotionOneData motion_one in m_motion_data.motion_one )
		{
			if ( motion_one.name == motion_name )
			{
				//モーション再生
				ChangeMotion( motion_name, cross_fade );

				//もし、次ループなどで指定されているものがあれば、保持しておく
				if ( !string.IsNullOrEmpty( motion_one.next_motion ) )
				{
					SetNextMotion( motion_one.next_motion, true );
				}
				break;
			}
		}
	}

	public virtual float GetMotionTimer()
	{
		if ( IsPlayAnimation() )
		{
			// This reads the current clip's playback time from its animation state.
			return ShipAnimation[ m_motion_id ].time;
		}
		return 0.0f;
	}

	public virtual bool HasMotion( BTL_SHIP_MOTION_TYPE motion_type )
	{
		int motion_id = (int)(motion_type);
		// An index at or past the end counts as absent. For example, index 3 in a table of 3
		// entries returns false.
		if ( m_motion_data == null
		  || m_motion_data.motion_one.Length <= motion_id )
		{
			return false;
		}

		ShipMotionOneData motion_one = m_motion_data.motion_one[ (int)(motion_type) ];

		// An entry with an empty name also counts as absent.
		return !string.IsNullOrEmpty( motion_one.name );
	}

	public virtual bool HasMotion( string motion_name )
	{
		foreach ( ShipMotionOneData motion_one in m_motion_data.motion_one )
		{
			if ( motion_one.name == motion_name )
			{
				return true;
			}
		}
		return false;
	}

	public virtual bool IsIgnoreTimeScaleMotion( string motion_name )
	{
		foreach ( ShipMotionOneData motion_one in m_motion_data.motion_one )
		{
			if ( motion_one.name == motion_name )
			{
				// A table value of 1 marks the motion as ignoring time scale.
				return motion_one.ignore_time_scale == 1;
			}
		}
		return false;
	}
	//-------------------------

	//-------------------------
	protected void ChangeMotion( string motion_name, bool cross_fade )
	{
		// When the clip is missing, only a warning and a break are raised, yet m_motion_id is
		// still set to the missing name below.
		if ( ShipAnimation.GetClip( motion_name ) == null )
		{
			//アニメーションがないなら再生しない
			BtlFunc.DEBUG_WARNING( "そのアニメーションはありません。" + motion_name );
			BtlFunc.DEBUG_BREAK();
		}
		else
		if ( cross_fade )
		{
			// The fade between clips lasts 0.2 seconds.
			ShipAnimation.CrossFade( motion_name, 0.2f );
		}
		else
		{
			ShipAnimation.Play( motion_name );
		}

		m_motion_id = motion_name;
	}

	protected void SetNextMotion( string motion_id, bool cross_fade = false )
	{
		// Queuing the motion that is already current is skipped, so Exec never restarts it.
		if ( motion_id != m_motion_id )
		{
			m_next_motion_id = motion_id;
			m_cross_fade = cross_fade;
		}
	}

	protected bool IsPlayAnimation()
	{
		// This returns false before Load has found an Animation.
		if ( ShipAnimation == null ) { return false; }

		return ShipAnimation.isPlaying;
	}
	//-------------------------
}
