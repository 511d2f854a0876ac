using UnityEngine;

namespace Yuremono
{
	///<summary>
	/// 各ボーンのinspectorに用意されたパラメーターをスクリプトから操作する
	///</summary>
	public class YureBone : MonoBehaviour 
	{

		///<summary>
		/// この物理ボーンの次に繋がるボーン
		///</summary>
		[Tooltip("次のボーン")]
		public Transform child;

		///<summary>
		/// 衝突判定用の半径
		///</summary>
		[Tooltip("衝突判定用の半径")]
		public float radius = 0.05f;

		///<summary>
		/// オリジナルの初期回転値
		///</summary>
		private Quaternion localRotation;

		///<summary>
		/// 次のボーンへの向き
		///</summary>
		private Vector3 boneAxis;

		///<summary>
		/// 骨の長さ
		///</summary>
		private float springLength;

		///<summary>
		/// 先端の場所
		///</summary>
		Vector3 currTipPos, prevTipPos;

		///<summary>
		/// 統括管理者
		///</summary>
		private YureManager manager;

		///<summary>
		/// ボーンが元の方向に伸びようとする力
		///</summary>
		[Tooltip("ボーンが元の方向に伸びようとする力")]
		public float stiffnessForce = 0.01f;

		///<summary>
		/// 揺れの減衰力
		///</summary>
		[Tooltip("揺れの減衰力")]
		public float dragForce = 0.4f;

		///<summary>
		/// 常にボーンに掛かる力
		///</summary>
		[Tooltip("常にボーンに掛かる力（重力など）")]
		public Vector3 springForce = new Vector3(0.0f, -0.0001f, 0.0f);



		///<summary>
		/// 初期化時に実行
		///</summary>
		void Awake()
		{

			// Kept as the rest pose; UpdateSpring resets to it each step so rotation error does
			// not build up between frames.
			localRotation = transform.localRotation;

			// ルートボーンまで辿ってYureManager取得しに行く
			Transform curTrans = transform;
			YureManager tmpManager = null;
			// Walks up the parents until a YureManager is found; with none, manager stays null and
			// UpdateSpring will throw on GetColliders.
			while (true)
			{
				tmpManager = curTrans.GetComponent<YureManager>();
				if (tmpManager == null)
				{
					curTrans = curTrans.parent;
					if (curTrans == null)
					{
						// あかん
						Debug.LogError(gameObject.name + " : YureManagerが見つかりません。");
						break;
					}
				}
				else
				{
					// とれたー
					this.manager = tmpManager;
					break;
				}
			}
		}



		///<summary>
		/// 「Gizmoを描画できる場合にのみ」毎フレームの描画処理を行う
		///</summary>
		void OnDrawGizmos()
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(currTipPos, radius);
		}



		///<summary>
		/// Bone(骨)の長さを保持する関数
		///</summary>
		void Start()
		{
			// 物理ボーンの向きを計算
			boneAxis = child.transform.localPosition.normalized;

			// 親ボーンと自分の距離を計算
			springLength = Vector3.Distance (transform.position, child.position);

			// 現在の座標を保持
			currTipPos = child.position;

			// 前回の座標を保持
			prevTipPos = child.position;
		}



		///<summary>
		/// 各ボーンアニメーション（Yure）設定初期化
		///</summary>
		public void UpdateSpring()
		{
			// 直前のボーン座標取り出し
			Vector3 temp = prevTipPos;
			// Verlet needs two past tips: temp is the tip two steps back, prevTipPos becomes the
			// last one.
			prevTipPos = currTipPos;

			// Resetting first makes boneAxis below measured from the rest pose, not last step's
			// swing.
			transform.localRotation = localRotation;

			// ====处理动摇处理======================

			// ボーンが回転しようとする力・・・stiffnessForceプロパティを変更して調整
			Vector3 force = transform.rotation * boneAxis * stiffnessForce;

			// ボーンの移動・・・dragForceを変更して動きを調整
			force += (temp - currTipPos) * dragForce;

			// 常にボーンにかかる力・・・重力など
			force += this.springForce;

			// ボーンの移動をシミュレート
			currTipPos = 2 * currTipPos - temp + force;

			// ボーンが伸びたり縮んだりしないように制約をかける
			ResizeBone();

			// 衝突判定
			var colliders = manager.GetColliders();
			// Each hit pushes the tip out along the line from the collider centre, e.g. distance
			// 0.03 within radius 0.1 moves it by 70% of that offset, then length is restored.
			for (int i = 0; i < colliders.Count; i++)
			{
				// それぞれのコライダーとの距離を算出
				float distance = Vector3.Distance(currTipPos, colliders[i].transform.position);
				// sphereCollider.radius + このskirtboneのradiusが衝突範囲
				float radius = this.radius + colliders[i].radius;
				// 距離が衝突範囲に入ってたら
				if (distance <= radius)
				{
					// コライダーの位置から当たっている点のベクトルを取り出す
					Vector3 radV = currTipPos - colliders[i].transform.position;

					// 当たっている点のベクトルを「衝突範囲から飛び出す向きのベクトル」に修正する.
					currTipPos += radV*(1.0f-distance/radius);

					// ボーンが伸びたり縮んだりしないように制約をかける
					ResizeBone();
				}
			}

			// ボーンの向き修正
			Vector3 dir = transform.TransformDirection(boneAxis);
			// Turns the bone so its rest axis points at the simulated tip; the child then follows
			// by the transform hierarchy.
			Quaternion newRotaition = Quaternion.FromToRotation(dir, currTipPos - transform.position);
			transform.rotation = newRotaition * transform.rotation;

			// 演算処理いったん終了

			// ボーン向き修正ここまで
		}

		///<summary>
		/// ボーンが伸びたり縮んだりしないようにする関数
		///
		///「揺れる物理骨」が「骨の元々の長さ」繋がるように修正している
		///先端の目標位置を実際に骨が動かす前に適応させる感じ
		///骨の長さ * 方向ベクトル + 親骨の位置 = 目標位置
		///</summary>
		private void ResizeBone()
		{
			//伸ばす向き
			Vector3 value = this.currTipPos - this.transform.position;

			//そのまま伸ばすと向きを変える前に伸びてしまうので吸わせて伸ばす
			// boneAxisであるvalue.normalizedとspringLengthをかけることで、The position 1m away from the human along pos will be returned.
			// 帰ってきたvalue.normalizedと(springLength/value.magnitude)をかけるだけで、向きが返ってくるのでまた硬くする
			this.currTipPos = value * (springLength / value.magnitude) + this.transform.position;
		}

	}

	#region memo
	// 　骨一つに対する変化
	// ①　骨の数だけ、骨を作る( void Start() )(これする前にコライダーを付けておく)
	// 各骨の根本からの距離を入れておく
	// 揺れの根本からの距離
	// 骨の根本の座標
	// 骨の力
	// 親からそれぞれのボーンへの方向を取得
	// 親と自分の間の長さ

	// ②　親から、揺れを伝搬していく（　Update() ）
	// 骨を膨らますof(骨が激しくならないように)
	// 骨を固くする

	// ③　当たり判定を更新(骨を含む)
	// 物体と接触しているかどうかを判断
	// 接触したなら、ベクトルを作る、それを当たり判定を取ったところの移動量に足し、方向に適用する
	// 骨を固くする
	// ================================
	#endregion memo
}
