/*
 * Shared state for the game-summary sub-steps. Subclasses chain their step methods through
 * m_proc.Func, Update runs the current one via Execute, and m_done is what IsTutorialCommandDone
 * hands back to the owning phase.
 */
using UnityEngine;

// TutorialGameSummaryのローカルチュートリアルはこの下にまとめる。
// TutorialGameSummaryのページの下にあるのは長いからやめた
public abstract class TutorialGameSummaryBase
{
	protected bool m_done = false;
	protected SimMain m_sim_main = null;
	protected FocusCircle m_focus = null;
	protected PointingArrow m_arrow = null;
	
	// プロシージャー
	protected Procedure m_proc = new Procedure();
		
	protected TutorialGameSummaryBase()
	{
	}
	
	public bool IsTutorialCommandDone()
	{
		return m_done;
	}
	
	public void Update()
	{
		m_proc.Execute();
	}
	
	public void CreateFocusArrow()
	{
		m_focus = FocusCircle.Create();
		m_arrow = PointingArrow.Create();
	}
	
	public void DestroyFocusArrow()
	{
		// おぶじぇくとが きえてたらだめだよー！
		if( m_focus != null ) Object.Destroy( m_focus.gameObject );
		if( m_arrow != null ) Object.Destroy( m_arrow.gameObject );
		
	}
}
