/*
 * A singleton that, every frame, recomputes three regenerating values (stamina, PvP cost and GA
 * cost) from the server's full-recovery time, and writes each current value back into
 * UserDataManager.Param. For each one it also fills a public static remaining-time string from a
 * localized template and raises a static flag. The UI polls these flags through IsStaminaUpdate,
 * IsBPUpdate and IsGAPUpdate, and each call clears its flag. Nothing is computed until user data
 * is ready and the intro tutorial is done. The three blocks in Update repeat one algorithm over
 * different fields.
 */
using UnityEngine;

/// <summary>
/// 各種回復管理クラス
/// </summary>
public class StaminaManager : SingletonBase<StaminaManager>
{

	#region 各種回復関連
	//前スタミナ回復残り時間(控え)
	static int m_stamina_remain_time_old = 0;

	//終了時刻を終了時刻タイムスタンプに変換
	private long m_stamina_max_time;
	//終了時刻
	private System.DateTime m_stamina_max_datetime;

	//文字列更新判定
	static bool m_is_stamina_update = false;
	
	//前バトルポイント回復残り時間(控え)
	static int m_bp_remain_time_old = 0;
	
	//終了時刻を終了時刻タイムスタンプに変換
	private long m_bp_max_time;
	//終了時刻
	private System.DateTime m_bp_max_datetime;
	
	//文字列更新判定
	static bool m_is_bp_update = false;
	
	//前征伐回復残り時間(控え)
	static int m_gap_remain_time_old = 0;
	
	//終了時刻を終了時刻タイムスタンプに変換
	private long m_gap_max_time;
	//終了時刻
	private System.DateTime m_gap_max_datetime;
	
	//文字列更新判定
	static bool m_is_gap_update = false;

	//スタミナ残り時間(文字列)
	public static string s_stamina_remain_text = string.Empty;
	
	//バトルポイント残り時間(文字列)
	public static string s_bp_remain_text = string.Empty;
	
	//征伐残り時間(文字列)
	public static string s_gap_remain_text = string.Empty;

	// 残り時間
	private string str_remain_day;	// 日
	/// <summary>
	/// These are localized templates loaded in Start. Update replaces the D, H, M and S characters
	/// in them with numbers.
	/// </summary>
	private string str_remain_sec;	// 秒
	private string str_remain_min;	// 分
	private string str_remain_hour;	// 時

	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{

		// 残り時間.
		str_remain_day	= Localization.Get("STAMINA_REMAIN_DAY");	// 日
		str_remain_sec	= Localization.Get("STAMINA_REMAIN_SEC");	// 秒
		str_remain_min	= Localization.Get("STAMINA_REMAIN_MIN");	// 分
		str_remain_hour	= Localization.Get("STAMINA_REMAIN_HOUR");	// 時

		//スタミナ終了時刻を終了時刻タイムスタンプに変換
		m_stamina_max_datetime = TimeUtil.Now;
		// Each flag is raised at start so the first poll of each check returns true and the text
		// is drawn once.
		m_is_stamina_update = true;
		
		//バトルポイント終了時刻を終了時刻タイムスタンプに変換
		m_bp_max_datetime = TimeUtil.Now;
		m_is_bp_update = true;
		
		//征伐終了時刻を終了時刻タイムスタンプに変換
		m_gap_max_datetime = TimeUtil.Now;
		m_is_gap_update = true;

	}

	/// <summary>
	/// スタミナ文字列の更新判定を取得.
	/// </summary>
	public static bool IsStaminaUpdate()
	{
		// Reading the flag consumes it, so if several callers poll, only the first one after a
		// change sees true.
		if( m_is_stamina_update )
		{
			m_is_stamina_update = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// バトルポイント文字列の更新判定を取得.
	/// </summary>
	public static bool IsBPUpdate()
	{
		if( m_is_bp_update )
		{
			m_is_bp_update = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 征伐文字列の更新判定を取得.
	/// </summary>
	public static bool IsGAPUpdate()
	{
		if( m_is_gap_update )
		{
			m_is_gap_update = false;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{

		if (!UserDataManager.IsReady)
		{
			return;
		}

		//チュートリアルならば計算しない
		if( !TutorialManager.IsIntroDone )
		{
			return;
		}

		//======================================================

		//スタミナの回復情報を計算
		if( this.m_stamina_max_time != UserDataManager.Param.stamina_max_time )
		{
			// The end timestamp is converted to a DateTime only when the server value changes, not
			// on every frame.
			m_stamina_max_time = UserDataManager.Param.stamina_max_time;
			//終了時刻を終了時刻タイムスタンプに変換
			m_stamina_max_datetime = TimeUtil.GetDateTime(m_stamina_max_time,true);
			m_is_stamina_update = true;
		}
		
		//スタミナが最大値以下ならば
		if( UserDataManager.Param.stamina < UserDataManager.Param.stamina_max )
		{
			
			//現在時刻の取得
			System.DateTime nowDateTime = TimeUtil.Now;
			
			// 大きすぎた場合はここでリミット
			if( m_stamina_max_datetime < nowDateTime ) {
				// Clamping the current time to the end time keeps the remaining time at zero or
				// above once the end time has passed.
				nowDateTime = m_stamina_max_datetime;
			}
			
			//終了時刻と現在時刻から残り秒数を取得(回復時間が0秒よりも小さくならないように調整)
			System.TimeSpan timespan = m_stamina_max_datetime - nowDateTime;
			
			//回復残り秒数
			int stamina_remain_time = (int)timespan.TotalSeconds;
			
			//回復間隔(秒)
			int interval = UserDataManager.Param.stamina_recovery_sec;
			//(残り秒数+(回復間隔-1))/回復間隔で、残り時間を割った時の端数を今日させているシステムを逆演算
			//max-(残り時間+(回復間隔-1))/回復間隔を計算することでスタミナの現在値を取得
			int stamina = UserDataManager.Param.stamina_max - (stamina_remain_time+(interval-1))/interval;
			
			//スタミナの値や現在値が前回更新分と異なる場合
			if( stamina != UserDataManager.Param.stamina || m_stamina_remain_time_old > stamina_remain_time )
			{
				// The value is the maximum minus the remaining seconds divided by the interval,
				// rounded up. For example, with a maximum of 100, an interval of 300 and 650
				// seconds left, (650+299)/300 = 3, so stamina is 97. The value is written back
				// when it differs, or when the remaining time has dropped since the last frame.
				UserDataManager.Param.stamina = stamina;
				m_is_stamina_update = true;
			
			}
		
			//文字列の値チェック
			if( (stamina_remain_time - m_stamina_remain_time_old >= 1) || m_is_stamina_update )
			{
			
				// The text is rebuilt when the remaining time has grown by at least a second, such
				// as after a later end time arrives. It is also rebuilt whenever the flag is
				// raised, which includes the per-frame decrease above.
				string temp = string.Empty;
				//1日以上
				if( stamina_remain_time >= 86400 )
				{
					//timespan.ToString()フォーマットがいつ変わるか調査しきれていないので自力整形するしかない
					temp = this.str_remain_day;
					// At 86400 seconds or more the day template is used with only days and hours
					// filled in; for example, 93784 seconds gives D=1 and H=2.
					temp = temp.Replace("D",timespan.Days.ToString());
					temp = temp.Replace("H",timespan.Hours.ToString());

					s_stamina_remain_text = temp;
				}
				//1日未満
				else
				{
					// Under a day, the template is chosen by size: seconds below 60, minutes below
					// 3600, and hours otherwise. H, M and S are then all replaced; for example,
					// 3725 seconds uses the hour template with H=1, M=2 and S=5.
					if( stamina_remain_time < 60 )
					{
						temp = this.str_remain_sec;
					}
					else if( stamina_remain_time < 3600 )
					{
						temp = this.str_remain_min;
					}
					else
					{
						temp = this.str_remain_hour;
					}

					temp = temp.Replace("H",timespan.Hours.ToString());
					temp = temp.Replace("M",timespan.Minutes.ToString());
					temp = temp.Replace("S",timespan.Seconds.ToString());
					
					s_stamina_remain_text = temp;
				}
				
				// The remaining time is stored here for comparison on the next frame.
				m_stamina_remain_time_old = stamina_remain_time;
			}
			
		}
		//スタミナが最大値だったらなし
		else
		{
			// At full value there is no countdown, so the text is cleared.
			s_stamina_remain_text = string.Empty;
			
		}
		
		//--------------------------------------------------
		
		//バトルポイントの回復情報を計算
		if( this.m_bp_max_time != UserDataManager.Param.pvp_cost_max_time )
		{
			m_bp_max_time = UserDataManager.Param.pvp_cost_max_time;
			//終了時刻を終了時刻タイムスタンプに変換
			m_bp_max_datetime = TimeUtil.GetDateTime(m_bp_max_time,true);
			m_is_bp_update = true;
		}
		
		//バトルポイントが最大値以下ならば
		if( UserDataManager.Param.pvp_cost < UserDataManager.Param.pvp_cost_max )
		{
			//現在時刻の取得
			System.DateTime nowDateTime = TimeUtil.Now;
			
			// 大きすぎた場合はここでリミット
			if( m_bp_max_datetime < nowDateTime ) {
				nowDateTime = m_bp_max_datetime;
			}
			
			//終了時刻と現在時刻から残り秒数を取得(回復時間が0秒よりも小さくならないように調整)
			System.TimeSpan timespan = m_bp_max_datetime - nowDateTime;
			
			//回復残り秒数
			int bp_remain_time = (int)timespan.TotalSeconds;
			
			int interval = UserDataManager.Param.pvp_cost_recovery_sec;
			// This is the same rounded-up derivation as for stamina, using the PvP cost maximum,
			// interval and end time.
			int bp = UserDataManager.Param.pvp_cost_max - (bp_remain_time+(interval-1))/interval;
			
			//値や現在値が前回更新分と異なる場合
			if( bp != UserDataManager.Param.pvp_cost || m_bp_remain_time_old > bp_remain_time )
			{
				UserDataManager.Param.pvp_cost = bp;
				m_is_bp_update = true;
			}
			
			//文字列の値チェック
			if( (bp_remain_time - m_bp_remain_time_old >= 1) || m_is_bp_update )
			{
				
				string temp = string.Empty;
				//1日以上
				if( bp_remain_time >= 86400 )
				{
					temp = this.str_remain_day;
					temp = temp.Replace("D",timespan.Days.ToString());
					temp = temp.Replace("H",timespan.Hours.ToString());					
					s_bp_remain_text = temp;
				}
				//1日未満
				else
				{
					if( bp_remain_time < 60 )
					{
						temp = this.str_remain_sec;
					}
					else if( bp_remain_time < 3600 )
					{
						temp = this.str_remain_min;
					}
					else
					{
						temp = this.str_remain_hour;
					}

					temp = temp.Replace("H",timespan.Hours.ToString());
					temp = temp.Replace("M",timespan.Minutes.ToString());
					temp = temp.Replace("S",timespan.Seconds.ToString());

					s_bp_remain_text = temp;
				}
				
				// The stored remaining time for the PvP cost, used for comparison on the next
				// frame.
				m_bp_remain_time_old = bp_remain_time;
			}
			
		}
		//値が最大値だったらなし
		else
		{
			// At a full PvP cost the countdown text is cleared.
			s_bp_remain_text = string.Empty;
			
		}
		
		
		//--------------------------------------------------
		
		//征伐の回復情報を計算
		if( this.m_gap_max_time != UserDataManager.Param.ga_cost_max_time )
		{
			m_gap_max_time = UserDataManager.Param.ga_cost_max_time;
			//終了時刻を終了時刻タイムスタンプに変換
			m_gap_max_datetime = TimeUtil.GetDateTime(m_gap_max_time,true);
			m_is_gap_update = true;
		}
		
		//征伐が最大値以下ならば
		if( UserDataManager.Param.ga_cost < UserDataManager.Param.ga_cost_max )
		{
			//現在時刻の取得
			System.DateTime nowDateTime = TimeUtil.Now;
			
			// 大きすぎた場合はここでリミット
			if( m_gap_max_datetime < nowDateTime ) {
				nowDateTime = m_gap_max_datetime;
			}
			
			//終了時刻と現在時刻から残り秒数を取得(回復時間が0秒よりも小さくならないように調整)
			System.TimeSpan timespan = m_gap_max_datetime - nowDateTime;
			
			//回復残り秒数
			int gap_remain_time = (int)timespan.TotalSeconds;

			int interval = UserDataManager.Param.ga_cost_recovery_sec;
			// This is the same derivation using the GA cost fields. Each block has its own copy of
			// the logic, so a change in one block affects only that value.
			int gap = UserDataManager.Param.ga_cost_max - (gap_remain_time+(interval-1))/interval;
			
			//値や現在値が前回更新分と異なる場合
			if( gap != UserDataManager.Param.ga_cost || m_gap_remain_time_old > gap_remain_time )
			{
				UserDataManager.Param.ga_cost = gap;
				m_is_gap_update = true;
			}
			
			//文字列の値チェック
			if( (gap_remain_time - m_gap_remain_time_old >= 1) || m_is_gap_update )
			{
				
				string temp = string.Empty;
				//1日以上
				if( gap_remain_time >= 86400 )
				{
					temp = this.str_remain_day;
					temp = temp.Replace("D",timespan.Days.ToString());
					temp = temp.Replace("H",timespan.Hours.ToString());					
					s_gap_remain_text = temp;
				}
				//1日未満
				else
				{
					if( gap_remain_time < 60 )
					{
						temp = this.str_remain_sec;
					}
					else if( gap_remain_time < 3600 )
					{
						temp = this.str_remain_min;
					}
					else
					{
						temp = this.str_remain_hour;
					}
					temp = temp.Replace("H",timespan.Hours.ToString());
					temp = temp.Replace("M",timespan.Minutes.ToString());
					temp = temp.Replace("S",timespan.Seconds.ToString());
					
					s_gap_remain_text = temp;
				}
				
				// The stored remaining time for the GA cost, used for comparison on the next
				// frame.
				m_gap_remain_time_old = gap_remain_time;
			}
			
		}
		//値が最大値だったらなし
		else
		{
			// At a full GA cost the countdown text is cleared.
			s_gap_remain_text = string.Empty;
			
		}
	}
	#endregion

	#region Public_Method

	#endregion

	#region Private_Method
	#endregion
}
