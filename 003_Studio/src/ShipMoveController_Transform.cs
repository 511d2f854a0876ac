/*
 * Moves a ship by editing its transform directly. m_force and m_torque build up displacement and
 * rotation that are applied and damped by friction each frame. Each Exec adds frame-time-scaled
 * acceleration toward the target through Move, then ApplyForce and ApplyTorque move and rotate the
 * transform. Exec does nothing while the time scale is zero, but KeepPos applies movement on its
 * own.
 */
using UnityEngine;

public class ShipMoveController_Transform : ShipMoveController
{
	//-------------------------
	private const float ADD_VELO_COEF	= 1.0f;
	/// <summary>
	/// For example, SetAccelration(10) stores 6.2.
	/// </summary>
	private const float ACCEL_COEF		= 0.62f;	// コード上に記載されているアニメシートに設定すると約パラメの加速度となる
	private const float START_SPEED_COEF = 0.5f;	// 初速度は加速度の何割にするか
	//-------------------------

	//-------------------------
	[SerializeField] private float m_accel;
	/// <summary>
	/// m_force is a per-frame displacement added to the position, and it persists between frames
	/// while friction shrinks it.
	/// </summary>
	[SerializeField] private Vector3 m_force;
	[SerializeField] private Vector3 m_torque;
	[SerializeField] private Vector3 m_reflect;
	[SerializeField] private Vector3 m_correct;
	//-------------------------

	//-------------------------
	public override Vector3 Force		{ get { return m_force; }	set { m_force = value; } }
	public override Vector3 Reflect		{ get { return m_reflect; }	set { m_reflect = value; } }
	public override Vector3 Correct		{ get { return m_correct; }	set { m_correct = value; } }
	//-------------------------

	//-------------------------
	public override void Load()
	{
		base.Load();
	}

	public override void Init()
	{
		// The base Init is empty, so the state and the built-up force are not reset here.
		base.Init();
	}

	public override void Exec()
	{
		//now time stopのときは何もしない

		if ( Time.timeScale <= 0.0f )
		{
			return;
		}

		//主に移動の流れを動かす
		Move();
		ApplyForce();
		ApplyTorque();
	}

	public override void MoveToTarget( Vector3 target_pos )
	{
		//位置指定で移動
		ClearStartRot();

		m_target_pos = target_pos;	//移動先ターゲットを決める

		// 初速度だけ決める
		Vector3 vect = m_target_pos - ShipPos;
		// The first push is the acceleration times the frame time times 0.5.
		AddForce( vect.normalized * CalcStartSpeed( m_accel ) );

		//ステートを移動状態に変更する
		m_state = MoveState.Move;
	}

	public override void Stop()
	{
		//止める
		m_clash_tgt_ship = null;
		m_state = MoveState.Stop;

		// イベントがあれば発行する
		CallEventStop();
	}

	public override void SetAccelration( float accel )
	{
		m_accel = accel * ACCEL_COEF;
	}

	public override void AddVelocity( Vector3 velocity )
	{
		//移動方向に加算する
		m_force += velocity * BtlFunc.GetFrameTime(false) * ADD_VELO_COEF;
	}

	public override void AddForce( Vector3 force, ForceMode mode = ForceMode.Acceleration )
	{
		//力を追加
		m_force += force;
	}

	public override void AddTorque( Vector3 torque, ForceMode mode = ForceMode.Acceleration )
	{
		//回転させる力を追加
		m_torque += torque;
	}

	public override bool IsArrived( Vector3 dir )
	{
		//敵に衝突したら、くっつきながら動くようにする
		if ( m_clash_tgt_ship != null && m_clash_tgt_ship.IsLive() )
		{
			return false;
		}

		//目標地点に到着していたらtrue
		return dir.sqrMagnitude < ARIVE_RANGE * ARIVE_RANGE;
	}

	public override void KeepPos( Vector3 pos )
	{
		//可能な限り目標地点へ移動させる

		Vector3 vect = pos - m_owner.GetShipPosition();
		if ( vect.sqrMagnitude > 25.0f )
		{
			// For example, with a frame time of 0.02 the push is 5 × 5 × 0.0004 = 0.01 per call.
			AddForce( vect.normalized * 5.0f * CalcAccel( 5.0f ) );
		}

		// Force is applied here directly, so KeepPos moves the ship even when Exec is not running.
		ApplyForce();
		ApplyTorque();
	}

	public override void Freeze()
	{
		Stop();
		m_force = Vector3.zero;
		m_torque = Vector3.zero;
	}

	//-------------------------
	private void Move()
	{
		// 移動方向と移動距離を求める
		Vector3 dir = m_target_pos - ShipPos;

		//滑らかに回転させる
		RotateSmothly( dir );

		// もし、目標値を超えていたら、そこに設定
		if ( IsArrived( dir ) )
		{
			Stop();
			return;
		}

		//時間に合わせて動くように調整
		AddForce( dir.normalized * CalcAccel( m_accel ) );
	}

	private void ApplyForce()
	{
		if ( m_force.sqrMagnitude > 0.0f )
		{
			// Moving and stopped ships use different friction, so built-up force from collisions
			// decays at the stopped rate.
			float friction = IsMove ? BtlDef.SHIP_DYNAMIC_FRICTION : BtlDef.SHIP_STATIC_FRICTION;
			m_force *= CalcFriction( friction );
			// The damped force is added to the position, so the remaining force keeps the ship
			// drifting over later frames.
			this.transform.position += m_force;
		}
	}

	private void ApplyTorque()
	{
		if ( m_torque.sqrMagnitude > 0.0f )
		{
			float friction = IsMove ? BtlDef.SHIP_DYNAMIC_FRICTION_ROT : BtlDef.SHIP_STATIC_FRICTION_ROT;
			m_torque *= CalcFriction( friction );
			this.transform.Rotate( m_torque );
		}
	}

	// 初速度を求める（時間で調整）
	private float CalcStartSpeed( float speed )
	{
		return speed * BtlFunc.GetFrameTime(false) * START_SPEED_COEF;
	}

	// 加速度を求める（時間で調整）
	private float CalcAccel( float speed )
	{
		float time = BtlFunc.GetFrameTime(false);
		//速度*時間を行うと加速ぽくなる
		return speed * time * time;
	}

	// 摩擦を求める
	private float CalcFriction( float base_friction )
	{
		//下記の計算で求めると、キリの良い値でだんだん加速してだんだん摩擦が出来る（線形補間となる）
		return Mathf.Pow( base_friction, BtlDef.TIME_SPEED );
	}
	//-------------------------
}
