/*
 * Replays a batch of guild-battle attack logs on the map. SetUpdateDatas stores the server's logs.
 * Initialize then groups the logs by defended location and rolls each location's symbol back to
 * its state before those logs. StartPlay runs a coroutine that visits each location, animates
 * every attack and reapplies each change step by step. Initialize must follow SetUpdateDatas,
 * because without logs no location work is built and StartPlay does nothing. While the replay
 * runs, IsPlaying is true and touch input is locked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq; // Linq使用時は必ず書いてください。

/// <summary>
/// GvGの更新ログをマップ上で再生する処理
/// </summary>
public class GvgMapUpdatePlayer : SingletonBase<GvgMapUpdatePlayer>
{
	// 更新ログ
	private GvgAttackLogWork[] update_logs = null;
	// 各場所ごとのログの逆算処理
	private List<GvgLocationUpdateWork> location_update_work = new List<GvgLocationUpdateWork>();
	// マップカメラ
	private GvGMapCamera camera;

	private Object eff_prefab_destroy;
	private Object eff_prefab_attacking;
	private Object eff_prefab_death; // 撃沈時のエフェクト

	private Object attacker_prefab;
	private Object treasure_prefab;
	/// <summary>
	/// Holds the destruction, attack and death effects spawned during playback; all of them are
	/// destroyed once playback ends.
	/// </summary>
	private List<GameObject> effects = new List<GameObject>();

	private bool is_playing;
	public bool IsPlaying {
		get {
			return is_playing;
		}
		set {
			is_playing = value;
		}
	}
	/// <summary>
	/// Shifts the moving icon to the left in world space so it stops beside a ship or base instead
	/// of on top of it.
	/// </summary>
	private readonly Vector3 icon_offset = Vector3.left * 0.25f;

	protected override void OnSingletonAwake ()
	{
		camera = Camera.main.gameObject.GetComponent<GvGMapCamera>();
		// カメラ距離を0に設定
		camera.m_camera_distanse = 0f;

		// These prefabs are loaded once here and cloned for each icon, treasure and effect during
		// playback.
		attacker_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/GvG/gvg_replay_attacker.prefab");
		treasure_prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/GvG/gvg_replay_treasure.prefab");
		eff_prefab_destroy = ResourceLoader.Load("Assets/Download/Prefabs/Effects/eff_gvg_destroy.prefab");
		eff_prefab_attacking = ResourceLoader.Load("Assets/Download/Prefabs/Effects/eff_gvg_attacking.prefab");
		eff_prefab_death = ResourceLoader.Load("Assets/Download/Prefabs/Effects/eff_gvg_death.prefab");
		
		base.OnSingletonAwake ();
	}

	protected override void OnSingletonDestroy ()
	{
		base.OnSingletonDestroy ();
	}

	/// <summary>
	/// 更新ログを設定
	/// </summary>
	/// <param name="updates">更新ログ配列</param>
	public void SetUpdateDatas(GvgAttackLogWork[] updates) {
		// サーバー戻り値をそのまま持つ
		this.update_logs = updates;
	}

	/// <summary>
	/// 初期化処理
	/// GvG開始前の状態のマップを再現して見せる
	/// </summary>
	/// <param name="locations">場所情報一覧</param>
	public void Initialize(List<GvGLocationWork> locations) {
		if (update_logs != null && update_logs.Length > 0 ) {
			foreach(var item in locations) {
				// 対象となる場所ごとのログ一覧
				var target_logs = update_logs.Where(i => i.defense_location_id == item.LocationId).ToArray();
				// Each location gets the logs whose defense_location_id matches its id. A location
				// with no logs still gets a work with an empty DiffLogs, which playback skips.
				var wk = new GvgLocationUpdateWork(item, target_logs);
				// Revert has to run before playback, so the counts that playback later steps
				// forward start from their pre-update values.
				wk.Revert();	// 値の逆算
				location_update_work.Add(wk);
			}
		}
	}


	/// <summary>
	/// 返還したログを表示する
	/// </summary>
	public void StartPlay() {
		// Work exists only if Initialize found at least one log.
		if ( 0 < this.location_update_work.Count) {
			StartCoroutine(_StartPlay());
		}
	}
	/// <summary>
	/// 返還したログを表示する 
	/// </summary>
	IEnumerator _StartPlay() {

		is_playing = true;	// 再生開始
		UIManager.LockTouch();	// タッチ操作も抑制

		// GvG再生開始
		var go = UIManager.Create("Assets/Resources/Prefabs/Interfaces/GvG/gvg_replay_begin.prefab",
			                         PANEL_TYPE.UI_MAIN, UIAnchor.Side.Center);
		// The wait adds the largest delay to the largest duration, each taken separately across
		// the intro's tweens. For example, delays 0.2 and 0 with durations 0.5 and 1.0 give a wait
		// of 1.2 seconds, which is at least as long as any single tween.
		var tws = go.GetComponentsInChildren<UITweener>();
		float del_max = 0f;
		float ply_max = 0f;
		foreach(var item in tws) {
			del_max = Mathf.Max(del_max, item.delay );
			ply_max = Mathf.Max(ply_max, item.duration );
		}
		yield return new WaitForSeconds(del_max + ply_max);
		UIManager.DestroyUIObject(go);

		// Camera position and zoom are saved here so they can be restored after every location has
		// been shown.
		var default_pos = camera.transform.position;
		var default_orth = camera.m_camera.orthographicSize;
		foreach( var item in location_update_work ) {
			// Locations without logs are skipped, so the camera visits only places that changed.
			if (item.DiffLogs.Length == 0) continue;

			var move_sec = 0.5f;
			camera.MoveHorizontal(item.LocationPosition, 1f, move_sec);
			yield return new WaitForSeconds(move_sec);

			GvgAttackerIcon attacker = null;

			foreach(var log in item.DiffLogs) {
				// Logs are sorted by round_id. Consecutive logs from the same user reuse one icon,
				// and a different user id replaces it with a new icon.
				if (attacker != null && attacker.UserId != log.attacker_user_id) {
					Object.Destroy(attacker.gameObject);
					attacker = null;
				}
				if (attacker == null) {
					attacker = InstantiateAttacker(log);
				}

				// 敵の艦船を撃破
				if (log.round_id <= item.ShipMaxNum) {
					// round_id counts ship slots starting at 1. With ship_max 3, rounds 1 to 3 hit
					// ship icons 1 to 3, and round 4 or later hits the base itself.
					var target_ship = item.GetShipIcon(log.round_id);
					yield return StartCoroutine(_ShipAttack(item, target_ship, attacker, log.is_succeeded == 1 ));
				}
				// 敵の本拠点を攻撃
				if ( item.ShipMaxNum < log.round_id) {
					yield return StartCoroutine(_LocationAttack(item, log, attacker, log.is_succeeded == 1));
				}

				// 失敗した場合は退場
				if (log.is_succeeded == 0) {
					// A failed log removes the icon, so the next log creates a fresh one even for
					// the same user. The death effect is placed before the Destroy, so it marks
					// where the icon stood.
					_DeathEffect(attacker.transform);
					Object.Destroy(attacker.gameObject);
					attacker = null;
					yield return new WaitForSeconds(0.1f);
				}
			}
			// This pauses at the end of each location, then removes any icon still standing after
			// a successful last log.
			yield return new WaitForSeconds(0.8f);
			if ( attacker != null) {
				Object.Destroy(attacker.gameObject);
			}
		}

		// The camera's return is started but not waited on, so touch is unlocked and effects are
		// destroyed while the camera is still moving.
		camera.MoveHorizontal(default_pos, 
		                      camera.transform.rotation, 
		                      default_orth, 0.5f, UITweener.Method.EaseOut);
		// タッチ操作
		UIManager.UnlockTouch();

		foreach(var item in effects) {
			Object.Destroy(item.gameObject);
		}

		// 再生終了
		is_playing = false;
	}

	/// <summary>
	/// 攻撃者のアイコンを生成する
	/// </summary>
	/// <param name="log"></param>
	private GvgAttackerIcon InstantiateAttacker(GvgAttackLogWork log) {
		var parent = UIManager.GetAnchorTransform(PANEL_TYPE.UI_MAIN, UIAnchor.Side.Left);

		var icon  = ((GameObject)GameObject.Instantiate(attacker_prefab)).GetComponent<GvgAttackerIcon>();
		icon.transform.parent = this.transform;
		icon.transform.localScale = Vector3.one;
		// The icon is parented to this object and placed at the left edge of the camera view, so
		// each new icon enters from the left.
		icon.transform.position = camera.GetWorldPostion(UIAnchor.Side.Left);
		icon.BuildIcon(log);
		return icon;
	}




	/// <summary>
	/// 敵の艦を攻撃する動作
	/// </summary>
	/// <param name="icon">敵の艦アイコン</param>
	/// <param name="is_success">成功する攻撃か否か</param>
	IEnumerator _ShipAttack(GvgMapUpdatePlayer.GvgLocationUpdateWork location_wk, GvGShipIcon icon,GvgAttackerIcon attacker, bool is_success) {

		// 敵艦へ移動
		yield return StartCoroutine(attacker.MoveTo(icon.transform.position + icon_offset));

		// 攻撃表情
		attacker.Attack();
		// 攻撃エフェクト
		yield return StartCoroutine(_AttackEffetct(icon.transform));
		// Stop rewinds the attack tween so the next Attack plays from the start.
		attacker.Stop();

		// 破壊は成功時のみ発生
		if (is_success) {
			// Only a successful attack spawns the destruction effect on the ship icon and marks
			// the ship defeated. After 0.3 seconds the ship count drops by one, which undoes the
			// increment Revert made for this round.
			yield return new WaitForSeconds(0.1f);
			// 破壊エフェクト
			var eff_destroy = (GameObject)GameObject.Instantiate(eff_prefab_destroy);
			eff_destroy.transform.parent = icon.transform;
			eff_destroy.transform.localPosition = Vector3.zero;
			eff_destroy.transform.localScale = Vector3.one;
			effects.Add(eff_destroy);

			icon.SetDefeated(); // 破壊演出

			yield return new WaitForSeconds(0.3f);
			location_wk.AddShipNum(-1);
		}
	}

	/// <summary>
	/// 本拠点を攻略する動作
	/// </summary>
	/// <param name="is_success">成功する攻撃か否か. 成功する攻撃であれば、本拠点攻略が発生</param>
	IEnumerator _LocationAttack(GvgMapUpdatePlayer.GvgLocationUpdateWork location_wk, GvgAttackLogWork log, GvgAttackerIcon attacker, bool is_success) {

		// 本拠点へ移動
		yield return StartCoroutine(attacker.MoveTo(location_wk.LocationPosition + icon_offset) );

		// 攻撃表情
		attacker.Attack();
		yield return StartCoroutine(_AttackEffetct(location_wk.LocationTransform));
		attacker.Stop();

		// 財宝が発生する場合は移動
		if (0 < log.get_point) {
			// The treasure animation adds the robbed points back one at a time, undoing the
			// subtraction Revert made for this log's get_point.
			yield return StartCoroutine(_PointGet(location_wk, log));
		}


		// 取得完了の場合、攻撃の用済みリアクション
		// 場所に対する破壊エフェクト発生
		if (is_success) {
			// A successful base attack puts the destruction effect on the base symbol, switches
			// the symbol to its occupied texture, and then plays the jump tween.
			yield return new WaitForSeconds(0.5f);
			var eff_destroy = (GameObject)GameObject.Instantiate(eff_prefab_destroy);
			eff_destroy.transform.parent = location_wk.LocationTransform;
			eff_destroy.transform.localPosition = Vector3.zero;
			eff_destroy.transform.localScale = Vector3.one;
			effects.Add(eff_destroy);

			// 場所を更新
			location_wk.DestroyLocation();

			yield return new WaitForSeconds(0.3f);
			attacker.Jump();
		}


	}

	/// <summary>
	/// ポイント獲得演出
	/// </summary>
	/// <param name="location_wk">Location_wk.</param>
	/// <param name="log">Log.</param>
	IEnumerator _PointGet(GvgMapUpdatePlayer.GvgLocationUpdateWork location_wk, GvgAttackLogWork log) {
		// Each point takes 0.2 seconds. For example, get_point 3 adds three treasure objects and
		// raises the robbed count by 3 over 0.6 seconds.
		var get_num = log.get_point;
		// 財宝が増えているので追加表示を行う & 財宝ゲットモーション
		for(int i=0;i < get_num;i++) {
			yield return new WaitForSeconds(0.2f);
			var go = (GameObject)GameObject.Instantiate(treasure_prefab);
			go.transform.parent = location_wk.LocationTransform;
			// アニメーション開始位置を本拠点の位置に配置
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;

			// 財宝の数をアプデ
			location_wk.AddPointRobbed(1);
		}
	}

	/// <summary>
	/// 撃沈エフェクト(艦撃沈、攻撃失敗などで演出呼ばれます)
	/// </summary>
	/// <param name="parent">撃沈エフェクトを発生させる座標</param>
	private void _DeathEffect(Transform parent) {
		var eff_death = (GameObject)GameObject.Instantiate(eff_prefab_death);
		eff_death.transform.parent = this.transform;
		// The effect is parented to this object and only copies the target's world position, so it
		// stays in place even when that icon is destroyed right after.
		eff_death.transform.position = parent.transform.position;
		eff_death.transform.localScale = Vector3.one;
		effects.Add(eff_death);
	}


	/// <summary>
	/// The attack effect is parented to the target and runs for 0.25 seconds, then its particle
	/// systems are stopped. The object itself stays until the cleanup at the end of playback.
	/// </summary>
	IEnumerator _AttackEffetct(Transform parent) {
		// 攻撃エフェクト
		var eff_attacking = (GameObject)GameObject.Instantiate(eff_prefab_attacking);
		eff_attacking.transform.parent = parent;
		eff_attacking.transform.localPosition = Vector3.zero;
		eff_attacking.transform.localScale = Vector3.one;
		effects.Add(eff_attacking);

		// エフェクト再生終了
		yield return new WaitForSeconds(0.25f);
		
		var particles = eff_attacking.GetComponentsInChildren<ParticleSystem>();
		foreach(var item in particles) {
			item.Stop();
		}
	}

	/// <summary>
	/// 返還済みの更新ログを再生する補佐
	/// </summary>
	private class GvgLocationUpdateWork {
		/// <summary>
		/// Holds one location's symbol, its logs and the counts shown on the symbol while they are
		/// rewound and then replayed.
		/// </summary>
		private GvGLocationWork work;	// 場所
		private GvgAttackLogWork[] diff_log;	// 更新ログ再現用リスト

		/// <summary>
		/// 戦略ポイント最大値
		/// </summary>
		private int location_point_max;
		/// <summary>
		/// 戦略ポイント略奪済み数
		/// </summary>
		private int location_point_robbed;
		/// <summary>
		/// 艦エリアの艦の残艦数
		/// </summary>
		private int ship_num;

		public GvgLocationUpdateWork(GvGLocationWork after, GvgAttackLogWork[] revert_logs) {
			work = after;
			// Logs are sorted by round_id so ship rounds replay in slot order before base rounds.
			// OrderBy keeps the server order of logs with equal rounds.
			diff_log = revert_logs.OrderBy(i => i.round_id).ToArray();
		}


		public Vector3 LocationPosition { get { return work.Symbol.transform.position; } }
		public Transform LocationTransform { get { return work.Symbol.transform; } }

		public int ShipMaxNum { get { return work.LocationData.ship_max; } }

		/// <summary>
		/// 場所が更新されるログたち
		/// </summary>
		/// <value>The update logs.</value>
		public GvgAttackLogWork[] DiffLogs { get { return diff_log; } }

		/// <summary>
		/// 返還を行い、数値をリバートさせて、巻き戻す
		/// </summary>
		public void Revert() {
			// Starts from the current, post-update values and then subtracts the effect of each
			// log.
			location_point_max		= work.LocationData.point_max;		// 最大ポイント量
			location_point_robbed	= work.LocationData.point_robbed;  // 保存のポイント量
			ship_num				= work.ShipLeftNum;				// 艦艇数


			// 差分ログから値を逆算する
			foreach(var log in diff_log) {
				// 獲得ポイント分を巻き戻すのでマイナス
				location_point_robbed -= log.get_point;

				// 艦艇を補正
				if (this.ShipMaxNum < log.round_id) continue;
				// Only ship rounds change the ship count, and each success adds one ship back. For
				// example, ShipLeftNum 1 with successes in rounds 1 and 2 and a failure in round 3
				// gives 3, and ship icons 1 and 2 show as alive again. Rounds beyond ship_max
				// continue above, after their points have been subtracted.
				ship_num += log.is_succeeded;
				// 艦を破壊している場合は、生存状態にする
				if (log.is_succeeded == 1) {
					var ship = GetShipIcon(log.round_id);
					if (ship != null) {
						ship.SetAlive();
					}
				}
			}

			// マップシンボルの数値も変更
			work.Symbol.Tresures.SetIcons(location_point_max, location_point_robbed);
			// The symbol now shows the rewound treasure and ship counts, which playback will then
			// step forward.
			work.Symbol.SetShipNum(ship_num);
		}

		public GvGShipIcon GetShipIcon(int round_id) {
			// round_id starts at 1. A round past the end of the icon list yields null, which
			// Revert checks before calling SetAlive.
			if (work.ShipIcon.Count < round_id) return null;
			return work.ShipIcon[round_id-1];
		}

		public void AddPointRobbed(int add) {
			location_point_robbed += add;
			// The redraw is skipped while points are hidden, but the count is still tracked.
			if (!work.Symbol.Tresures.IsHide) {
				work.Symbol.Tresures.SetIcons(location_point_max, location_point_robbed);
			}
		}

		public void AddShipNum(int num) {
			ship_num += num;
			work.Symbol.SetShipNum(ship_num);
		}

		/// <summary>
		/// 本拠点を占領された表示に
		/// </summary>
		public void DestroyLocation() {
			// Passing true switches the symbol to its occupied look.
			work.Symbol.SetLocationTexture(true);
		}
	}
}
