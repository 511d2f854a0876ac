/*
 * Banner that slides in, loops an effect while shown, and slides out, optionally with a live
 * countdown. Start runs the Move coroutine, which loops forever and waits on flags set by Enter
 * and Exit. Update refreshes the remaining time about once a second while the banner is shown and
 * calls Exit itself when the end time passes.
 */
using UnityEngine;
using System.Collections;

public class MapEventCampaign : MonoBehaviour 
{
	public	 Animation		m_animation;
	public	 UILabel		m_caption;
	public	 UILabel		m_remain;

	#region private member variables

	private bool			m_enter;
	private bool			m_exit;
	private bool			m_is_display;
	private bool			m_need_remain;
	private System.DateTime	m_end_date;
	private float			m_update_interval;

	#endregion
	
	#region public methods

	private void Start() {
		StartCoroutine(Move());
	}

	private System.Collections.IEnumerator Move() {
		string clip_enter = "KoraBonusEnter";
		string clip_eff	  = "KoraBonusEff01";
		
		// 入場アニメ
		AnimationState state = m_animation[clip_enter];
		// At speed 0 the entry clip holds its first frame until Enter is called.
		state.time = 0;
		state.speed  = 0;
		m_animation.Play(clip_enter);
		m_is_display = false;

		while (true) {
			while (!m_enter) {
				yield return null;
			}
			state.time   = 0;
			state.speed  = 1;

			m_animation.Play(clip_enter);

			m_is_display = true;
			while (m_animation.isPlaying) {
				yield return null;
			}

			// If Exit was called during entry, m_exit is already true, so the loop passes straight
			// to the exit animation.
			m_enter = false;
			m_animation.Play (clip_eff);
			while (!m_exit) {
				yield return null;
			}

			// 退場アニメ
			state.time  = state.length;
			state.speed = -1;
			m_animation.Play(clip_enter);
			while (m_animation.isPlaying) {
				yield return null;
			}

			m_is_display = false;
			m_exit = false;
		}
	}

	private void Update() {
		if (m_is_display && m_need_remain) {
			m_update_interval += Time.deltaTime;
			if (m_update_interval > 1.0f) {
				m_update_interval = 0;
				
				System.TimeSpan span = m_end_date - TimeUtil.Now;
				if (span.TotalSeconds < 0) {
					m_remain.text = string.Empty;

					m_is_display = false;
					Exit();

					return;
				}

				// 45 s shows seconds; 125 s shows 2 min 5 s; 5400 s shows 1 hour 30 min; 90000 s
				// shows 1 day 1 hour.
				int total_sec = (int)span.TotalSeconds;
				if (total_sec < 60) {
					m_remain.text = string.Format(Localization.Get("CHEST_MAP_FEAVER_TIME_REMAIN_SEC"), span.Seconds);
				} else if (total_sec < 60 * 60) {
					m_remain.text = string.Format(Localization.Get("CHEST_MAP_FEAVER_TIME_REMAIN_MIN"), (int)span.TotalMinutes, span.Seconds);
				} else if (total_sec < 24 * 60 * 60) {
					m_remain.text = string.Format(Localization.Get("CHEST_MAP_FEAVER_TIME_REMAIN_HOUR"), (int)span.TotalHours, span.Minutes);
				} else {
					m_remain.text = string.Format(Localization.Get("CHEST_MAP_FEAVER_TIME_REMAIN_DAY"), (int)span.TotalDays, span.Hours);
				}	
			}
		}
	}

	/// <summary>
	/// A negative end shows remain_text with no countdown. Otherwise the interval starts at 1.0, so
	/// the next shown frame refreshes the countdown at once.
	/// </summary>
	public void SetText(string caption, long end, string remain_text = "") {
		m_caption.text = caption;

		if (end < 0) {
			m_remain.text = remain_text;
			m_need_remain = false;
		}
		else {
			m_need_remain = true;
			m_end_date = TimeUtil.GetDateTime(end);
			m_update_interval = 1.0f;
		}
	}

	public void Enter() {
		m_enter = true;
		m_exit  = false;
	}
	
	public void Exit() {
		m_exit  = true;
		m_enter = false;
	}

	#endregion
}
