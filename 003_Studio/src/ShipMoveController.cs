/*
 * Base class for ship movement. It holds the shared Stop/Move state, the target position and the
 * rotation-blend progress, and it raises the stopped event that ShipMotionController listens to.
 * Subclasses fill in the empty virtual methods. Positions are measured from the owner's head
 * position, and the ship faces along transform.right, which is why every rotation adds
 * FOWARD_ANGLE.
 */
using UnityEngine;

public class ShipMoveController : MonoBehaviour
{
	//-------------------------
	protected enum MoveState
	{
		Stop = 0,
		Move,
	}

	/// <summary>
	/// Atan2(x, z) gives a yaw measured from +Z, but the ship's forward is +X. Subtracting 90
	/// degrees turns +X onto dir: for dir (0,0,1) the yaw is -90 and right points along +Z.
	/// </summary>
	protected const float FOWARD_ANGLE = -90.0f;
	/// <summary>
	/// Compared in squared form, so a target closer than 2 units counts as reached.
	/// </summary>
	protected const float ARIVE_RANGE = 2.0f;

	/// <summary>
	/// m_rot_t grows by 0.05 per RotateSmothly call, so a turn takes about 20 calls.
	/// </summary>
	protected const float FRAME_PER_ROT_T = 0.05f;
	protected const float REPULSIVE_FORCE = 2.0f;	// 反発による強さ

	public	Ship m_owner;				//オーナー
	/// <summary>
	/// While this ship is alive, IsArrived returns false and the ship keeps moving.
	/// </summary>
	public	Ship m_clash_tgt_ship;		//衝突にあたる対象
	//-------------------------

	//-------------------------
	public bool IsStop { get { return m_state == MoveState.Stop; } }
	public bool IsMove { get { return m_state == MoveState.Move; } }
	public Vector3 ShipPos { get { return m_owner.GetHeadPosition(); } }
	public Vector3 Forward { get { return this.transform.right; } }

	public virtual Vector3 Reflect { get; set; }
	public virtual Vector3 Force { get; set; }
	public virtual Vector3 Correct { get; set; }

	public event System.Action eventStoped = null;
	//-------------------------

	//-------------------------
	[SerializeField] protected MoveState m_state;
	[SerializeField] protected Vector3 m_target_pos;
	/// <summary>
	/// m_start_rot and m_rot_t are reset together by ClearStartRot at the start of each move.
	/// </summary>
	[SerializeField] protected Quaternion m_start_rot;
	[SerializeField] protected float m_rot_t;
	//-------------------------

	//-------------------------
	public virtual void Load()
	{
		m_owner = this.GetComponent<Ship>();
	}

	public virtual void Init()
	{
		//初期パラメータ調整
	}

	public virtual void Exec()
	{
		//主に移動の流れを動かす
	}

	public virtual void CalcCollision( Ship oppsite )
	{
		//衝突発生でm_reflectを更新して、次回のFrameで呼ばれるように伝える
	}

	public virtual void ApplyCollision()
	{
		//CalcCollision()で更新したm_reflectを元にActorに補正後位置を適用
	}

	public virtual void MoveToTarget( Vector3 target_pos )
	{
		//位置指定で移動
	}

	public virtual void Stop()
	{
		//止める
	}

	public virtual void SetAccelration( float accelration )
	{
		//加速度を設定
	}

	public virtual void AddVelocity( Vector3 velocity )
	{
		//速度を追加。次回のいずれかのStepで適用され、消費される
	}

	public virtual void AddForce( Vector3 force, ForceMode mode=ForceMode.Acceleration )
	{
		//力を追加
	}

	public virtual void AddTorque( Vector3 torque, ForceMode mode=ForceMode.Acceleration )
	{
		//回転させる力を追加
	}

	public virtual bool IsArrived( Vector3 dir )
	{
		//目標地点に到着していたらtrue
		return false;
	}

	public virtual void KeepPos( Vector3 pos )
	{
		//一定以下なら厳密に目標地点を保つ
	}

	public virtual void Freeze()
	{
		//シップを動かないようにする
	}
	//-------------------------

	//-------------------------
	protected void ClearStartRot()
	{
		// The current rotation becomes the fixed starting point of the blend, and progress
		// restarts at 0.
		m_start_rot = this.transform.rotation;
		m_rot_t = 0.0f;
	}

	protected void Rotate( Vector3 dir )
	{
		float cross = Mathf.Atan2( dir.x, dir.z ) * Mathf.Rad2Deg;
		// The ship snaps straight to the heading of dir, with no blending.
		this.transform.rotation = Quaternion.Euler( 0.0f, FOWARD_ANGLE + cross, 0.0f );
	}

	protected void RotateSmothly( Vector3 dir )
	{
		// After about 20 calls the blend is complete and the rotation is left alone until
		// ClearStartRot runs again.
		if ( m_rot_t >= 1.0f )
		{
			return;
		}

		float cross = Mathf.Atan2( dir.x, dir.z ) * Mathf.Rad2Deg;
		// The start rotation stays fixed while the target heading is recomputed from dir on every
		// call, so the turn follows a moving direction.
		this.transform.rotation = Quaternion.Slerp( m_start_rot, Quaternion.Euler( 0.0f, FOWARD_ANGLE + cross, 0.0f ), m_rot_t );
		m_rot_t += FRAME_PER_ROT_T;
	}

	protected void CallEventStop()
	{
		// Subscribers such as ShipMotionController's idle handler run right away, inside Stop.
		if ( eventStoped != null )
		{
			eventStoped();
		}
	}
	//-------------------------
}
