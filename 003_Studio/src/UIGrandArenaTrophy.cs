using UnityEngine;
using System.Collections;

/// <summary>
/// グランドアリーナのトロフィー.
/// 0=装飾のみ
/// 1=勝利(トロフィー)
/// 2=敗北(メダル)
/// </summary>
public class UIGrandArenaTrophy : MonoBehaviour
{
	/// <summary>
	/// トロフィーの状態.
	/// </summary>
	private class State
	{
		/// <summary>
		/// These values index m_states, so the array must be ordered NONE, WIN, LOSE.
		/// </summary>
		public const int NONE = 0;
		public const int WIN = 1;
		public const int LOSE = 2;
	}
	
	[SerializeField]
	private GameObject[] m_states;

	private void Awake()
	{
		for( int i=0; i < m_states.Length; i++ ) {
			// 非表示
			m_states[ i].gameObject.SetActive( i == State.NONE);
			// アニメ停止
			Animation anime = m_states[ i].gameObject.GetComponent< Animation>();
			if( anime) {
				anime.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// 装飾が変わる.
	/// </summary>
	/// <param name="is_win">1=勝利装飾 0=敗北装飾 それ以外=装飾のみ</param>
	public void Set( int is_win, bool play_anim= false, float wait_sec= 0f)
	{
		// A positive wait defers the change through a coroutine; zero or a negative wait applies
		// it at once.
		if( 0f < wait_sec) {
			StartCoroutine( _Set( is_win, play_anim, wait_sec));
		} else {
			_Set( is_win, play_anim);	
		}
	}

	/// <summary>
	/// スコアー装飾の更新.
	/// 指定の装飾を表示
	/// </summary>
	/// <param name="is_win">1=勝利 0=敗北 それ以外=装飾のみ</param>
	private void _Set( int is_win, bool play_anim)
	{
		// 1 gives WIN, 0 gives LOSE, and any other value gives NONE. Only the chosen state is
		// switched on here; the others are left as they are.
		int state = 0;
		if( is_win == 1) {
			//勝利
			state = State.WIN;
		} else if( is_win == 0) {
			//敗北
			state = State.LOSE;
		} else {
			state = State.NONE;
		}
		
		// アニメーション
		Animation anime = m_states[ state].GetComponent< Animation>();
		if( anime) {
			anime.enabled = play_anim;
		}

		// 表示
		m_states[ state].gameObject.SetActive( true);
	}

	private IEnumerator _Set( int is_win, bool play_anim, float wait_sec)
	{
		// After the wait, this re-enters Set with zero wait so it runs straight through.
		yield return new WaitForSeconds( wait_sec);
		Set( is_win, play_anim, 0f);
	}
}
