/*
 * Shows one guild's result points and animates the obtained count upward. Setup stores the totals
 * and fills the labels, showing 0 when the count-up will be played. StartCountUp then runs a
 * coroutine that adds frame_value each frame until the target is passed, and IsComp reports
 * completion.
 */
using UnityEngine;
using System.Collections;

public class GvGResultGaugeSet : MonoBehaviour {

	[SerializeField]
	UILabel m_guild_name;

	[SerializeField]
	UILabel m_count_get;

	[SerializeField]
	UILabel m_count_max;

	class ResultData {
		public int point_get;		//獲得ポイント
		public int point_max;		//最大ポイント
		public int revival_count;	//復活数	
		public ResultData( int point, int max, int revival ) {
			point_get = point;
			point_max = max;
			revival_count = revival;
		}
	}
	ResultData m_data;

	//カウントアップ演出に使います
	bool  m_count_up_comp;	//終了したか
	float m_duration;		//持続時間
	float m_frame_value;	//フレーム値
	float m_count_up_value;	//カウントアップ値	

	public bool IsComp { get { return m_count_up_comp; } }

	public void Setup( string guild_name, int point, int max, int revival_count, bool play_production )
	{
		m_data = new ResultData( point, max, revival_count );
		m_guild_name.text = guild_name;
		m_count_max.text = string.Format( Localization.Get( "GVG_TERM_RESULT_POINT_MAX" ), max );
		int get = play_production ? 0 : point;
		m_count_get.text = get.ToString();
	}

	public void StartCountUp( float duration, float frame_value ) 
	{
		m_count_up_comp  = false;
		m_duration       = duration;
		m_frame_value    = frame_value;
		m_count_up_value = 0f;
		StartCoroutine( PlayCountUp() );
	}

	private IEnumerator PlayCountUp() 
	{
		while( !m_count_up_comp ){
			CountUp();
			yield return null;
		}
		m_count_up_comp = true;
		yield break;
	}

	private void CountUp()
	{
		m_count_up_value += m_frame_value;
		// The displayed value is clamped to point_get, but completion waits until the integer part
		// exceeds it. With point 10 and frame_value 3, the label shows 3, 6, 9 and then 10, and
		// the count-up completes on that fourth frame.
		float value = m_count_up_value < m_data.point_get ? m_count_up_value : m_data.point_get;
		m_count_get.text = ( (int)value ).ToString();
		if( (int)m_count_up_value > m_data.point_get  ) {
			m_count_up_comp = true;
		}
	}
}
