/*
 * Moves a ship with its Rigidbody. MoveToTarget sets a starting velocity and the Move state. Exec
 * then calls Move each frame, which pushes toward the target and turns smoothly, and stops on
 * arrival or when the owner's IsAtkForward rejects the direction. While moving, physics contacts
 * with other ships apply a pairwise repulsion that Init picks from the ship data's push flag. Stop
 * switches back to the ordinary repulsion.
 */
using UnityEngine;

public class ShipMoveController_RigidBody : ShipMoveController
{
	//-------------------------
	private System.Action<ShipMoveController, ShipMoveController> ExecApplyClashForce = null;

	private float		m_accel;
	//-------------------------

	//-------------------------
	public override void Load()
	{
		base.Load();
	}

	public override void Init()
	{
		//初期パラメータ調整
		m_state = MoveState.Stop;
		m_target_pos = Vector3.zero;
		m_start_rot = Quaternion.identity;
		m_rot_t = 0.0f;
		m_clash_tgt_ship = null;

		// pushのタイプが設定されていたら、特殊のものを設定する
		if ( m_owner.m_cl_ship_data.push == 1 )
		{
			// Ships with push set to 1 shove the other ship instead of both being repelled.
			ExecApplyClashForce = ApplyClashForceByPushType;
		}
		else
		{
			ExecApplyClashForce = ApplyClashForce;
		}
	}

	public override void Exec()
	{
		//主に移動の流れを動かす
		if ( IsMove )
		{
			Move();
		}
	}

	public override void MoveToTarget( Vector3 target_pos )
	{
		//位置指定で移動
		m_target_pos = target_pos;	//移動先ターゲットを決める

		//最初の角度調整
		ClearStartRot();

		//ベロシティを指定する
		this.GetComponent<Rigidbody>().velocity = GetStartSpeed();

		//ステートを移動状態に変更する
		m_state = MoveState.Move;
	}

	public override void Stop()
	{
		//止める
		m_clash_tgt_ship = null;
		m_state = MoveState.Stop;

		//イベントがあれば発行する
		CallEventStop();

		//Applyを差し替える
		ExecApplyClashForce = ApplyClashForce;
	}

	public override void SetAccelration( float accelration )
	{
		m_accel = accelration;
	}

	public override void AddVelocity( Vector3 velocity )
	{
		//速度を追加。次回のいずれかのStepで適用され、消費される
		this.GetComponent<Rigidbody>().velocity += velocity;
	}

	public override void AddForce( Vector3 force, ForceMode mode = ForceMode.Acceleration )
	{
		//力を追加
		this.GetComponent<Rigidbody>().AddForce( force, mode );
	}

	public override void AddTorque( Vector3 torque, ForceMode mode = ForceMode.Acceleration )
	{
		//正回転を追加
		this.GetComponent<Rigidbody>().AddTorque( torque, mode );
	}

	public override bool IsArrived( Vector3 dir )
	{
		//敵に衝突したら、くっつきながら動くようにする
		if ( m_clash_tgt_ship != null && m_clash_tgt_ship.IsLive() )
		{
			// While a live clash target is set, the ship never counts as arrived and keeps
			// pressing on.
			return false;
		}

		//目標地点に到着していたらtrue
		return dir.sqrMagnitude < ARIVE_RANGE * ARIVE_RANGE;
	}

	public override void KeepPos( Vector3 pos )
	{
		//可能な限り目標地点へ移動させる

		Vector3 force;

		float velocity = GetComponent<Rigidbody>().velocity.sqrMagnitude;
		// This applies only when the squared speed is at most 0.1, that is, a speed of about 0.32
		// or less.
		if ( velocity <= 0.1f )
		{
			force = Vector3.zero;
			force = pos - m_owner.GetShipPosition();
			// Beyond 5 units (25 squared), a fixed push of magnitude 5 is added toward pos.
			if ( force.sqrMagnitude > 25.0f )
			{
				AddForce( force.normalized * 5.0f );
			}
		}
	}

	public override void Freeze()
	{
		//シップを動かないようにする
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX
											  | RigidbodyConstraints.FreezePositionY
											  | RigidbodyConstraints.FreezePositionZ
											  | RigidbodyConstraints.FreezeRotation;
	}

	//-------------------------
	void OnCollisionEnter( Collision collision )
	{
		// CollisionEnter後にStayしない場合の対応
		OnCollisionStay( collision );
	}

	void OnCollisionStay( Collision collision )
	{
		// 移動中じゃないと何もしない！
		if ( !IsMove ) { return; }

		ShipMoveController attacher = collision.gameObject.GetComponent<ShipMoveController>();

		// Shipにぶつかっている場合は何らかの反応を起こす
		if ( attacher != null )
		{
			// Any ship with a ShipMoveController counts, whichever subclass it uses.
			ExecApplyClashForce( this, attacher );
		}
	}

	private void ApplyClashForce( ShipMoveController ship1, ShipMoveController ship2 )
	{
		// 中心点を結ぶベクトル
		Vector3 vect = ship2.transform.position - ship1.transform.position;

		Vector3 vect1to2 = vect.normalized;					// 1から2のベクトル

		// 垂直なベクトル
		Vector3 vect_vertical = Vector3.zero;
		// The x and z components are swapped to form vect_vertical.
		vect_vertical.x = vect1to2.z;
		vect_vertical.z = vect1to2.x;

		vect1to2.x = Mathf.Abs( vect1to2.x );
		vect1to2.z = Mathf.Abs( vect1to2.z );

		// 内積を求める
		float dot = Vector3.Dot( vect_vertical, vect1to2 );

		// 偏りベクトル
		float vect_acqnt = 1.0f;
		// For ship2 at (3,0,4) relative to ship1, vect1to2 is (0.6,0,0.8) and vect_vertical is
		// (0.8,0,0.6), so dot is 0.96. That is below 1, so vect1to2 becomes (1.4,0,1.4) and vect
		// becomes (3.8,0,4.6). Mathf.Sign treats a dot of 0 as positive.
		if ( Mathf.Abs(dot) < vect_acqnt )
		{
			float sign = Mathf.Sign(dot);
			vect1to2.x += sign * vect_vertical.x * vect_acqnt;
			vect1to2.z += sign * vect_vertical.z * vect_acqnt;
			vect.x += sign * vect_vertical.x * vect_acqnt;
			vect.z += sign * vect_vertical.z * vect_acqnt;
		}

		// 力を変更
		Vector3 force1 = Vector3.zero;
		// Continuing the example, force1 is (-10.64,0,-12.88) and force2 is (10.64,0,12.88). The
		// forces are equal and opposite and grow with separation.
		force1.x = vect.x * -vect1to2.x * REPULSIVE_FORCE;
		force1.z = vect.z * -vect1to2.z * REPULSIVE_FORCE;
		Vector3 force2 = Vector3.zero;
		force2.x = vect.x * vect1to2.x * REPULSIVE_FORCE;
		force2.z = vect.z * vect1to2.z * REPULSIVE_FORCE;
		ship1.AddForce( force1 );
		ship2.AddForce( force2 );
	}

	private void ApplyClashForceByPushType( ShipMoveController ship1, ShipMoveController ship2 )
	{
		// Ships with the same player index do not push each other.
		if ( ship1.m_owner.m_pl_idx == ship2.m_owner.m_pl_idx ) { return; }

		// 中心点を結ぶベクトル
		Vector3 vect = ship2.transform.position - ship1.transform.position;

		Vector3 vect1to2 = vect.normalized;					// 1から2のベクトル

		// 垂直なベクトル
		Vector3 vect_vertical = Vector3.zero;
		vect_vertical.x = vect1to2.z;
		vect_vertical.z = vect1to2.x;

		vect1to2.x = Mathf.Abs( vect1to2.x );
		vect1to2.z = Mathf.Abs( vect1to2.z );

		// 内積を求める
		float dot = Vector3.Dot( vect_vertical, vect1to2 );

		// 偏りベクトル
		float vect_acqnt = 1.0f;
		if ( Mathf.Abs( dot ) < vect_acqnt )
		{
			float sign = Mathf.Sign( dot );
			vect1to2.x += sign * vect_vertical.x * vect_acqnt;
			vect1to2.z += sign * vect_vertical.z * vect_acqnt;
			vect.x += sign * vect_vertical.x * vect_acqnt;
			vect.z += sign * vect_vertical.z * vect_acqnt;
		}

		// 力を変更
		Vector3 force1 = Vector3.zero;
		force1.x = vect.x * -vect1to2.x * REPULSIVE_FORCE;
		force1.z = vect.z * -vect1to2.z * REPULSIVE_FORCE;
		Vector3 force2 = Vector3.zero;
		// Only ship2 is pushed, with x scaled by 0.1 and z by 5. It also gets a spin of 2 about
		// the up axis, and ship1 receives no force.
		force2.x = vect.x * vect1to2.x * REPULSIVE_FORCE * 0.1f;
		force2.z = vect.z * vect1to2.z * REPULSIVE_FORCE * 5.0f;
		ship2.AddForce( force2 );
		ship2.AddTorque( Vector3.up * 2.0f );
	}
	//-------------------------

	//-------------------------
	private void Move()
	{
		// 移動方向と移動距離を求める
		Vector3 dir		= m_target_pos - ShipPos;

		// もし、目標値を超えていたら、そこに設定
		if ( IsArrived( dir ) )
		{
			Stop();
		}
		else
		if ( m_owner.IsAtkForward( dir ) )
		{
			// A force of m_accel is added every frame toward the target, on top of the starting
			// velocity.
			AddForce( dir.normalized * m_accel );
			RotateSmothly( dir );
		}
		else
		{
			// When the owner rejects the direction, the move ends just as it does on arrival.
			Stop();
		}
	}

	private Vector3 GetStartSpeed()
	{
		return (m_target_pos - ShipPos).normalized * m_accel * 0.3f;
	}
}
